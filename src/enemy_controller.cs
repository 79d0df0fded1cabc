/*
 * Drives one enemy soldier: it picks a destination slot, loops its current animation, fires at the
 * camera while in the shooting animation, and loses health until it dies. Paratroopers are placed
 * 50 units up and drift down to just below their spawn point, then start shooting half a second
 * after landing. Health starts at 100 and is lowered by bullet triggers and by public methods that
 * other objects reach through SendMessage. Each death path sets is_dead, switches to a death
 * animation and calls died_actions.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class enemy_controller : MonoBehaviour {

	GameObject player;
	Vector3 player_pos;
	/// <summary>
	/// Nothing clamps this, so it can go negative, and that value is what the health display
	/// receives.
	/// </summary>
	private int health_value=100;
	public Transform cam_transform;

	dest_positions dest_script;
	NavMeshAgent agent;

	bool is_running;
	string current_animation;

	public string[] animations;
	public Animation anim;
	public GameObject bullet_prefab;
	public Transform bullet_fire_pos;
	public GameObject blood_prefab;
	public Transform blood_ins_pos;
	public GameObject air_strike_explosion;
	public GameObject arrow_ptr;
	public GameObject health_dis_contrl;

	bool is_dead;

	/// <summary>
	/// -1 means no slot has been assigned, so Start will pick a random one.
	/// </summary>
	[HideInInspector]public int my_pos_id=-1;

	[Header("For Paratrooper Only")]
	[Header("*************")]
	public bool is_paratrooper;
	public GameObject parachute_obj;
	/// <summary>
	/// For paratroopers this is the landing point; for other soldiers Start sets it to zero.
	/// </summary>
	Vector3 target_point;

	Rigidbody gameobject_rigid;

	void Awake(){
		if (is_paratrooper) {
			// The target is taken before the lift, so the paratrooper comes back down to 0.3 below
			// where it was placed.
			target_point = new Vector3 (transform.position.x, transform.position.y - 0.3f, transform.position.z);
			transform.position = new Vector3 (transform.position.x, transform.position.y + 50.0f, transform.position.z);
		}
	}

	// Use this for initialization
	void Start () {
		player=GameObject.FindGameObjectWithTag("Player");
		player_pos = player.transform.position;
		cam_transform = Camera.main.transform;

		dest_script = GameObject.FindGameObjectWithTag ("dest_pos").GetComponent<dest_positions> ();
		if (my_pos_id == -1 || my_pos_id > dest_script.dest_pos.Length) {
			// With int arguments Random.Range excludes the maximum, so the id falls in
			// 0..Length-1.
			my_pos_id = Random.Range (0, dest_script.dest_pos.Length);
		}
		is_running = true;
		if (!is_paratrooper) {
			target_point = Vector3.zero;
		}

		// Index 7 plays from spawn. Update fires whenever index 5 is current, and the death paths
		// set index 4 or 6.
		anim.CrossFade (animations [7], 0.01f);
		current_animation = animations [7];
		gui_script = GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<InGameGUI>();

		if (GameManager.level_no <= 9) {
			if (arrow_ptr != null) {
				arrow_ptr.SetActive (true);
			}
		}

		transform.rotation = Quaternion.Euler (0, Random.Range (0, 360), 0);
		gameobject_rigid = GetComponent<Rigidbody> ();
	}
	int counter=0;

	int bullet_count=0;

	// Update is called once per frame
	void Update () {

		// When the soldier is dead, or the GUI Mode is not 0, movement and firing stop. A dead
		// paratrooper only has its parachute hidden and gravity turned on so it falls.
		if (is_dead || gui_script.Mode != 0) {
			if (is_paratrooper && is_dead) {
				if (parachute_obj!=null && parachute_obj.activeSelf) {
					parachute_obj.SetActive (false);
				}
				if (!gameobject_rigid.useGravity) {
					gameobject_rigid.isKinematic = false;
					gameobject_rigid.useGravity = true;
				}
			}
			return;
		}
						

		if (is_running) {
			counter++;
			// Paratrooper movement runs only every fifth frame, stepping 45 * deltaTime each time.
			// That comes to about 9 units per second, so the 50.3-unit drop takes roughly 5.6
			// seconds at a steady frame rate.
			if (counter >= 5) {
				counter = 0;
				if (is_paratrooper) {
					transform.position = Vector3.MoveTowards (transform.position, target_point, 45.0f * Time.deltaTime);
					float distance = Vector3.Distance (target_point, transform.position);
					transform.LookAt (player_pos);
					// Within 0.2 units the paratrooper counts as landed. The coroutine then waits
					// half a second before switching it to shooting.
					if (distance <= 0.2f) {
						StartCoroutine ("start_shooting_paraTrooper");
						if (parachute_obj != null) {
							parachute_obj.SetActive (false);
						}
					}
				}
			}
		} else {
			transform.LookAt(player_pos);
		}

		// The current animation is restarted each time it ends. When that animation is the
		// shooting one, each restart fires one bullet, unless the golden bullet effect is active.
		if (!anim.IsPlaying (current_animation)) {
			anim.CrossFade (current_animation, 0.01f);

			if (current_animation == animations [5] && !golden_effect_controller.is_golden_bullet) {
				GameObject clone= Instantiate (bullet_prefab, bullet_fire_pos.position, Quaternion.identity);
				enemy_bullet_mover ebm = clone.GetComponent<enemy_bullet_mover> ();

				// The aim is the camera position shifted by -2..1 in x (the int overload excludes
				// 2) and -1.5..0.5 in y, so most shots miss slightly.
				ebm.target = new Vector3(cam_transform.position.x+Random.Range(-2,2), cam_transform.position.y+ Random.Range(-1.5f,0.5f) ,cam_transform.position.z);

				bullet_count++;
				// Every fifth bullet (5, 10, 15 and so on) is aimed at the player position
				// captured once in Start instead.
				if (bullet_count % 5 == 0) {
					ebm.target = player_pos;
				}
			}
		}
	}

	IEnumerator start_shooting_paraTrooper(){
		yield return new WaitForSeconds (0.5f);
		is_running = false;
		current_animation = animations [5];

	}

	/// <summary>
	/// Paratroopers ignore this call; they start shooting only after landing.
	/// </summary>
	public void start_shooting(){
		if (is_paratrooper) {
			return;	
		}
		is_running = false;
		current_animation = animations [5];
	
	}

    bool is_soldier_dead = false;
    InGameGUI gui_script;
	/// <summary>
	/// A bullet with a Damage component subtracts that value, and one without it costs 50. Damage
	/// above 80 also sends explode with this position to every other enemy_soldier object, which
	/// only hurts those within 15 units.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if (other.CompareTag ("Bullet")) {
			Damage dm = other.gameObject.GetComponent<Damage> ();

			if (dm != null) {
				health_value -= dm.Damage;
				health_dis_contrl.SendMessage ("change_health", health_value);

				if (dm.Damage > 80) {
					GameObject[] gm_array = GameObject.FindGameObjectsWithTag ("enemy_soldier");
					if (gm_array.Length > 0) {
						foreach (GameObject a in gm_array) {
							if (a != null && a != gameObject) {
								a.SendMessage ("explode", transform.position);

							}
						}
					}
				}
			} else {
				health_value -= 50;
				health_dis_contrl.SendMessage ("change_health", health_value);
			}

			Instantiate (blood_prefab, blood_ins_pos.position, Quaternion.identity);

			// is_soldier_dead stops the death sequence from running twice when more bullets hit
			// during the four-second delay before destruction.
			if (health_value<=0 && !is_soldier_dead) {
				is_dead = true;
				anim.Stop ();
				anim.CrossFade (animations [4], 0.1f);
				current_animation = animations [4];
				died_actions ();
				// The bullet is sent "Active" only on the hit that kills.
				other.gameObject.SendMessage ("Active");
			}
		}
	}
	public void damage(){
        if (!is_soldier_dead)
        {

            // 200 exceeds the starting 100, so one call kills an undamaged soldier.
            health_value -= 200;

            print("damage is called " + health_value);

            health_dis_contrl.SendMessage("change_health", health_value);
            Instantiate(blood_prefab, blood_ins_pos.position, Quaternion.identity);
            if (health_value <= 0)
            {
                is_dead = true;
                anim.CrossFade(animations[4], 0.01f);
                current_animation = animations[4];
                died_actions();
            }
        }
    }
    public void damage_is(float damage_done)
    {
        if (!is_soldier_dead)
        {
         
            // The cast truncates toward zero, so 12.9 removes 12.
            health_value -= (int)damage_done;
            health_dis_contrl.SendMessage("change_health", health_value);
            Instantiate(blood_prefab, blood_ins_pos.position, Quaternion.identity);
            if (health_value <= 0)
            {
                is_dead = true;
                anim.CrossFade(animations[4], 0.01f);
                current_animation = animations[4];
                died_actions();
            }
        }
    }

	public void explode(Vector3 point){
		if (!is_soldier_dead) {
			// Beyond 15 units the call does nothing. Within it, the soldier becomes a falling
			// physics body and loses 100, which kills an undamaged soldier.
			float dis = Vector3.Distance (transform.position, point);
			if (dis <= 15.0f) {
				GetComponent<Rigidbody> ().isKinematic = false;
				GetComponent<Rigidbody> ().useGravity = true;
				health_value -= 100;
				health_dis_contrl.SendMessage ("change_health", health_value);
				Instantiate (blood_prefab, blood_ins_pos.position, Quaternion.identity);

				if (health_value <= 0) {
					is_dead = true;
					anim.GetComponent<Animation> () [animations [6]].speed = 0.8f;
					anim.CrossFade (animations [6], 0.01f);
					current_animation = animations [6];
					died_actions ();
				}
			} else {
			
			}
		}
	}

	public void die_with_air_strike(){
		
		if (!is_soldier_dead) {
			// 1000 kills from any health value, and only this death path spawns the air-strike
			// explosion.
			health_value -= 1000;
			health_dis_contrl.SendMessage ("change_health", health_value);
			Instantiate (blood_prefab, blood_ins_pos.position, Quaternion.identity);

			if (health_value <= 0 ) {
				is_dead = true;
				anim.CrossFade (animations [4], 0.01f);
				current_animation = animations [4];
				if (air_strike_explosion != null) {
					Instantiate (air_strike_explosion, transform.position, Quaternion.identity);
				}
				died_actions ();
			}
		}
	}

	public void died_actions (){
		is_soldier_dead = true;
		// Retagging removes the soldier from the enemy_soldier search used to spread explosions,
		// while the object stays in the scene for four more seconds.
		gameObject.tag = "dead_soldier";
		Destroy (gameObject, 4.0f);
	}

	public void my_spawn_id(int id){
		my_pos_id = id;
	}


}
