/*
 * Runs the in-level HUD and win/lose logic of a shooting level. Start reads the level's targets
 * (required score, bullets, time, star thresholds) from the array_start_pos component tagged
 * "env". Other objects then report events through add_score, bullet_shooted, health_changes and
 * update_time_gui, and the checks in check_game_condition and check_targets_remain ask GameManager
 * to declare a win or a loss. After game_is_ended is called, score, bullet and timer updates stop.
 * calculate_scores then pays coins, unlocks levels and grants rewards in PlayerPrefs, and shows
 * the success or fail panels, ads and rate/share prompts. The private mode field (1 third person,
 * 2 first person) picks the timer text, sound source and first-person-only rules, and the
 * Turn*ControlsOn methods change it at runtime.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class InGameGUI : MonoBehaviour {

    public GameObject[] thirdPersonButtons;
    public GameObject[] firstPersonButtons;
    public GameObject[] joystick;
    public GameObject mobile_controls;
    /// <summary>
    /// Static, so it keeps counting across scene reloads; check_is_heyzap_avail increments it once
    /// per success, and the share prompt appears only when the count is odd.
    /// </summary>
    public static int rate_us_iterator=1;
    /// <summary>
    /// Static copy of the coin amount from the latest successful calculate_scores.
    /// </summary>
    public static int coins_total;
    /// <summary>
    /// Counts only the show_ads calls that found an ads object.
    /// </summary>
    public static int ads_counter;

    public GameObject score_text_obj;
    public GameObject time_add_text_obj;
    public GameObject bullet_add_text_obj;
    public bool is_game_ended;

    /// <summary>
    /// Stores the status passed to game_is_ended, where true means won; calculate_scores branches
    /// on it.
    /// </summary>
    bool game_status;

    /*MODE
     * 
     * 0=normal mode
     * 1=pause mode
     * 2=game end
     * 
     * 
     */

    int heli_destroyed;
    public float player_health;
    private bool time_noted=false;
	int level_no;
	/// <summary>
	/// Set by set_items_gui_values; each item button uses the item when its count is above zero and
	/// otherwise opens the store.
	/// </summary>
	int total_air_strikes,total_shields,total_medic_packs,total_stablizer_packs,total_time_packs;
	store_item_controller store_controller;

	int shield_value;
	
	store store_script;
	
	/// <summary>
	/// Snapshot of PlayerPrefs "saved_missiles" taken in Start, which refresh_values compares
	/// against.
	/// </summary>
	int last_saved_missile_count;

	int store_random_help_index;
	GameObject ads_obj;
	bool loading;
	GameManager manager_script;
	array_start_pos env_meta_script;
	int total_bullets;
	public int add_bullets;
	int req_add_bullets;
	int bullet_remaining;
	int total_score_req,current_score;
	/// <summary>
	/// current_more_than counts hits whose score equals see_more_than_this exactly; reaching
	/// req_more_than earns one of the success flags.
	/// </summary>
	int req_more_than,current_more_than,see_more_than_this;
	float more_than_health;

	time_controller time_script;
	float time_to_completed;

	/// <summary>
	/// 0 means no player was found, 1 third person, 2 first person; this is separate from the
	/// public Mode pause/end state.
	/// </summary>
	int mode;

	public float time_remain;
	public Text score_reqscore_text, add_bullets_text, remain_bullets_text, time_remain_text;

	public GameObject shoot_btn;
    public GameObject adv_obj;

    
	public GameObject rocket_launcher_obj;
	public int total_level_rockets;
	
	
	
	[HideInInspector]
	public int Mode; //0=normal, 1=pause,2=end of game
	/// <summary>
	/// Mode becomes 2 only 0.2 s after a loss or a success recalculation, through Invoke of
	/// make_game_end_mode.
	/// </summary>
	[HideInInspector]
	public int rocket_remaining;
	[HideInInspector]
	public bool should_show_crosshair;
	[HideInInspector]
	public bool red_cross_hair;
	[HideInInspector]
	public bool can_fire;
	[HideInInspector]
	public int total_coins;
	
	bool should_show_rate_us;

	public GameObject loading_obj;
	public GameObject store_panel;
	
	public GameObject ingame_penel, pause_panel, level_success_panel,
	level_fail_panel, rate_us_panel, share_us_panel, 
	doubled_panel, added_coins_panel, share_added_coins,
	nec_panel;
	public Text double_coins_text;
	public Text air_strike_count,medi_kit_count,stablizer_count,
	time_count,health_value_count,enemies_killed_count,
	armour_value_count,game_end_total_coins,
	time_remain_fps, time_remain_3ps, item_1_reward, item_2_reward,
	time_remain_end;

	private float native_width = 1280.0f,native_height=800.0f;
	/// <summary>
	/// Starts true, so the first trigger enter leaves raycastTarget as it is; each exit and the
	/// enter after it flip the flag once.
	/// </summary>
	bool once_raycast = true;

	/// <summary>
	/// Set by Update once no shooting_target remains; nothing here resets it.
	/// </summary>
	bool is_target_com;

    public GameObject action_image,crouch_image;
    public Image health_slider;
    public GameObject next_button;
	/// <summary>
	/// Runs before Start, so the health bar shows full on the first frame; it also keeps the screen
	/// awake and locks landscape orientation.
	/// </summary>
	void Awake()
	{
		Mode = 0;
		player_health=100;
		health_slider.GetComponent<Image>().fillAmount=1.0f;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}


	// Use this for initialization
	void Start () {


		time_script=(time_controller)FindObjectOfType(typeof(time_controller));
		
		store_script=gameObject.GetComponent<store>();
		
		level_no=GameManager.level_no;
		
		total_level_rockets=enemy_spawner.max_rockets;
		store_controller=GameObject.FindGameObjectWithTag("store_item_controller").GetComponent<store_item_controller>();
		last_saved_missile_count=PlayerPrefs.GetInt("saved_missiles",0);
		can_fire=false;
			
			
		if(GameObject.FindGameObjectWithTag("ads_obj")!=null)
		{
			ads_obj=GameObject.FindGameObjectWithTag("ads_obj");
		}
		red_cross_hair=false;
		if(!PlayerPrefs.HasKey("video_watched"))
		{
			PlayerPrefs.SetInt("video_watched",0);
		}
		// Every level value below comes from this env component, so it must be found before
		// update_gui runs.
		env_meta_script=GameObject.FindGameObjectWithTag("env").GetComponent<array_start_pos>();

		manager_script=gameObject.GetComponent<GameManager>();
		
		total_score_req=env_meta_script.require_score;
		total_bullets=env_meta_script.total_bullets;
		req_more_than=env_meta_script.more_than_rings;
		see_more_than_this=env_meta_script.more_than_value;
		more_than_health=env_meta_script.more_than_health_value;
		add_bullets=0;
		req_add_bullets=env_meta_script.save_bullets;
		bullet_remaining=total_bullets;
		current_more_than=0;
		current_score=0;
		time_remain=env_meta_script.total_time;
		update_gui();

		// The tag check picks a mode; if neither tag exists, mode stays 0 and the log below fires.
		if(GameObject.FindGameObjectWithTag("Player")!=null)
		{
		//3rd
			mode=1;
		}
		else if(GameObject.FindGameObjectWithTag("first_person")!=null)
		{
		//1st 
			mode=2;
		}

		if(mode==0)
			Debug.Log("No Mode Found");

		// The env flags override the tag-based mode and choose which timer Text to drive; with
		// neither flag set, time_remain_text keeps its Inspector value.
		if(env_meta_script.first_physical){
			mode=1;
			time_remain_text=time_remain_3ps;
		}
		else if(env_meta_script.first_shooting){
			mode=2;
			time_remain_text=time_remain_fps;
		}

		health_slider.GetComponent<Image>().fillAmount=1.0f;
	}
	
	// Update is called once per frame
	void Update () {

		// Polls every frame; once no target exists, check_game_condition runs on every frame that
		// follows.
		GameObject[] total_targets=GameObject.FindGameObjectsWithTag("shooting_target");
		if(total_targets.Length<=0)
		{
			is_target_com=true;
			check_game_condition();
		}

	}
	public void update_gui()
	{
		add_bullets_text.text=add_bullets.ToString();
		// Shows progress as current/required, for example "35/60".
		score_reqscore_text.text=current_score.ToString()+"/"+total_score_req.ToString();
		remain_bullets_text.text=bullet_remaining.ToString();
	}
	public void update_time_gui()
	{
		if(is_game_ended)
			return;
		// Example: time_remain 75.4 gives Floor(1.26) = 1, so "01", and 15.4 formats as "15",
		// giving "01:15".
		string minutes = Mathf.Floor(time_remain / 60).ToString("00");
		string seconds = (time_remain % 60).ToString("00");
		string timeText = minutes + ":" + seconds;
		
		time_remain_text.text=timeText;
		
		if(time_remain<=0)
		{
			// In first person the loss is reported here, and check_game_condition below reports it
			// again, because its time check also fails.
			if(mode==2)
			{
				manager_script.game_lost_called();
			}

			check_game_condition();
		}

		// The colour turns red at 10 s or less and is not set back to another colour in this
		// class.
		if(time_remain<=10)
		{
			time_remain_text.color=Color.red;
		}
		
	}
	/// <summary>
	/// Ignored after game end. Score tiers only start popups: 11 or more shows +2 bullets and +5
	/// time, 10 shows +1 and +3, 9 shows +3 time; bullet_remaining and time_remain are not changed
	/// here.
	/// </summary>
	public void add_score(int score_to_add)
	{
		if(is_game_ended)
		{
			return;
		}
		if(score_text_obj!=null)
		{
			score_text_obj.SetActive(true);
			score_text_obj.SendMessage("set_text",score_to_add);
		}

		current_score=current_score+score_to_add;
		
		// This is an exact match, so a higher score does not count toward the more-than total.
		if(score_to_add==see_more_than_this) //more_than_function
		{
			current_more_than++;
		}

		if(score_to_add>=11)
		{
			if(bullet_add_text_obj!=null)
			{
				StartCoroutine(bullet_add_anim(2));
			}
			
			if(time_add_text_obj!=null)
			{
				time_add_text_obj.SetActive(true);
				time_add_text_obj.SendMessage("set_added_text",5);
			}
		}
		else if(score_to_add>=10)
		{
			if(bullet_add_text_obj!=null)
			{
				StartCoroutine(bullet_add_anim(1));
			}
			
			if(time_add_text_obj!=null)
			{
				time_add_text_obj.SetActive(true);
				time_add_text_obj.SendMessage("set_added_text",3);
			}
		}
		else if(score_to_add>=9)
		{
			if(time_add_text_obj!=null)
			{
				time_add_text_obj.SetActive(true);
				time_add_text_obj.SendMessage("set_added_text",3);
			}
		}
		
		
		check_game_condition();
		
		update_gui();
	}
	/// <summary>
	/// The 0.3 s wait, in scaled time, makes the bullet popup appear after the score popup.
	/// </summary>
	IEnumerator bullet_add_anim(int bullet_to_show)
	{
		yield return new WaitForSeconds(0.3f);
		
		bullet_add_text_obj.SetActive(true);
		bullet_add_text_obj.SendMessage("set_added_text",bullet_to_show);
	}
	public void bullet_shooted()
	{
		if(is_game_ended)
		{
			return;
		}
		// At zero the shoot button hides; the target count is checked 0.3 s later, so targets
		// removed within that delay are no longer counted.
		bullet_remaining=bullet_remaining-1;
		if(bullet_remaining<=0)
		{
			shoot_btn.SetActive(false);
		}
		Invoke("check_targets_remain",0.3f);

		update_gui();
	}
	/// <summary>
	/// Only decides a loss, when no targets remain and the score is short; a win is decided
	/// elsewhere.
	/// </summary>
	public void check_targets_remain()
	{
		GameObject[] total_targets=GameObject.FindGameObjectsWithTag("shooting_target");
		if(total_targets.Length<=0)
		{
			if(total_score_req>current_score)
			{
				manager_script.game_lost_called();
			}

		}
	}
	
	public void check_again_remaining_targets()
	{
		Invoke("check_targets_remain",0.1f);
	}
	/// <summary>
	/// Treats 11 as the most points one bullet can add. Example: required 60, score 25 gives 35, so
	/// remainder 2 and quotient 3; with 3 bullets left, 3&gt;=3 and 2&gt;0, so it is a loss. With
	/// score 27, the remainder is 0 and it is not.
	/// </summary>
	public void check_game_condition()
	{

		int remain_score=total_score_req-current_score;
		int remainder=remain_score%11;
		remain_score=remain_score/11;
		if(mode==2)
		{
			if(remain_score>=bullet_remaining && remainder>0)
			{
				manager_script.game_lost_called();
			}
			
			//added for fpc only
			if(bullet_remaining<=0)
			{
				// First person with no bullets: reaching the required score wins the level, or
				// switches to third person when the env has a next milestone; otherwise it is a
				// loss.
				if(current_score>=total_score_req)
				{
					if(env_meta_script.next_milestone==null)
						manager_script.game_win_called();
						else
						activate_3rd_person();
				}
				else
				{
					manager_script.game_lost_called();
				}
			}
			
			else if(current_score>=total_score_req)
			{
				
				if(env_meta_script.next_milestone==null)
					manager_script.game_win_called();
					else
					activate_3rd_person();
			}
		}
		
		// Both branches report a loss, so any call with time_remain at or below 0 loses whatever
		// the score.
		if(time_remain<=0 && current_score<=total_score_req && is_target_com)
		{
			manager_script.game_lost_called();
		}
		else if(time_remain<=0)
		{
			manager_script.game_lost_called();
		}
	}
	public void activate_3rd_person()
	{
		GameObject.FindGameObjectWithTag("player_switcher").SendMessage("SwitchToThirdPerson");
	}
	public void level_complete()
	{
		manager_script.game_win_called();
	}
	public void level_failed()
	{
		manager_script.game_lost_called();
	}
	public void paused_btn_pressed()
	{
		ingame_penel.SetActive(false);
		pause_panel.SetActive(true);
		// A timeScale of 0 also stalls WaitForSeconds coroutines and Invoke calls until
		// resume_pressed restores 1.
		Time.timeScale=0.0f;
		Mode=1;
        if(adv_obj != null){
        adv_obj.SetActive(true);
        }
		show_ads();
	}
	
	
	public void resume_pressed()
	{
		Time.timeScale=1.0f;
		Mode=0;
        if(adv_obj != null){
        adv_obj.SetActive(false);
        }
        ingame_penel.SetActive(true);
		pause_panel.SetActive(false);
	}
	
	
	/// <summary>
	/// timeScale goes back to 1 first, so the loading object's timed work can run.
	/// </summary>
	public void restart_btn_pressed()
	{
		PlayerPrefs.SetInt("Playing_first_time",0);
		Time.timeScale=1.0f;
		loading_obj.SetActive(true);
		loading_obj.SendMessage("start_loading_loaded");
	}
	public void home_btn_pressed()
	{
		PlayerPrefs.SetInt("Playing_first_time",0);
		Time.timeScale=1.0f;
		loading_obj.SetActive(true);
		loading_obj.SendMessage("start_loading","main_menu");
	}
	public void rate_us_pressed()
	{
		
		Application.OpenURL(links.rate_us_link);
	
	}
	
	/// <summary>
	/// Raises the static GameManager.level_no before going back to main_menu, and sets a flag for
	/// weapon selection there.
	/// </summary>
	public void next_button_pressed()
	{
		Time.timeScale=1.0f;
		level_no+=1;
		GameManager.level_no=level_no;
		loading_obj.SetActive(true);
		loading_obj.SendMessage("start_loading","main_menu");
		GameManager1.make_weapon_selection=true;
		
	}

	public void buy_button_pressed()
	{
		store_panel.SetActive(true);
		store_panel.SendMessage("set_prev_panel",level_fail_panel);

	}
	
	
	/// <summary>
	/// With no air strikes left, the store opens and the coroutine sends panel number 2 one frame
	/// later; the other item buttons use 1 for medic packs, 3 for stabilizers and 4 for time packs.
	/// </summary>
	public void air_strike_pressed()
	{
		if(total_air_strikes>0)
		{
			store_controller.bombard_enemies();
		}
		else
		{
			store_panel.SetActive(true);
			StartCoroutine("store_panel_open_no",2);//air strikes
		}
	}
	
	
	
	public void medi_kit_pressed()
	{
		if(total_medic_packs>0)
		{
			store_controller.use_medic_kit();
		}
		else
		{
			store_panel.SetActive(true);
			StartCoroutine("store_panel_open_no",1);//medi packs
		}
	}
	
	
	public void stablizer_pressed()
	{
		if(total_stablizer_packs>0)
		{
			store_controller.use_stablizer();
		}
		else
		{
			store_panel.SetActive(true);
			StartCoroutine("store_panel_open_no",3);//stabilizers
		}
	}
	
	public void time_add_pressed()
	{
		if(total_time_packs>0)
		{
			store_controller.add_time();
		}
		else
		{
			store_panel.SetActive(true);
			StartCoroutine("store_panel_open_no",4);//time packs
		}
		
	}

    /// <summary>
    /// Waiting one frame lets the newly activated store panel run its own activation before it gets
    /// open_store_panel_no.
    /// </summary>
    private IEnumerator store_panel_open_no(int no)
    {
        yield return null;
        store_panel.SendMessage("open_store_panel_no", no);
    }

    /// <summary>
    /// Runs only once per level. On a loss, scores and the fail panel are shown at once and Mode
    /// becomes 2 after 0.2 s. On a win, the HUD is hidden and Call_Helicopter is sent to the
    /// Player; scores are computed later through set_level_success_again.
    /// </summary>
    public void game_is_ended(bool status)
	{
		if(!is_game_ended)
		{

			is_game_ended=true;
			Time.timeScale=1.0f;
			game_status=status;
			if(!status)
			{
				calculate_scores();
				Invoke("make_game_end_mode",0.2f);
			}
			else
			{
				ingame_penel.SetActive(false);
				mobile_controls.SetActive(false);
				GameObject.FindGameObjectWithTag("Player").SendMessage("Call_Helicopter");
			}
            if(adv_obj != null){
            adv_obj.SetActive(true);
            }
        }
    }
	public void make_game_end_mode()
	{
		Mode=2;
	}
	/// <summary>
	/// On success, time_remain is overwritten with elapsed time, and the coin and star values use
	/// it from here on. Example: total 120 with 45 left gives 75, shown "01:15". Score 60, 3
	/// more-than hits, 0 saved bullets and 75 give 138, halved to 69 coins added to the saved
	/// "total_coins".
	/// </summary>
	public void calculate_scores()
	{
		total_coins=0;
		
		if(game_status)
		{ 
			time_remain=env_meta_script.total_time-time_remain;

			string minutes = Mathf.Floor(time_remain / 60).ToString("00");
			string seconds = (time_remain % 60).ToString("00");
			string timeText = minutes + ":" + seconds;
			
			time_remain_end.text=timeText;

			total_coins=current_score+current_more_than+(add_bullets*2)+(int)time_remain;
			total_coins=total_coins/2;
			coins_total=total_coins;
			int cash_value=PlayerPrefs.GetInt("total_coins");
			cash_value+=total_coins;
			PlayerPrefs.SetInt("total_coins",cash_value);


			
			level_success_panel.SetActive(true);
            // Reset so show_reward and check_is_heyzap_avail wait for the new success effect to
            // finish.
            level_success.is_effect_completed = false;
            
			int levels_unlocked=PlayerPrefs.GetInt("levels_unlocked");

			// Unlocks only when the current level is the highest unlocked one. Example:
			// levels_unlocked 5 on level 5 grants 1 medic pack and 2 air strikes, then stores 6.
			if(level_no>=(levels_unlocked))
			{



				if(levels_unlocked==1)
				{
					StartCoroutine(show_reward(1,1));
				}
				
				if(levels_unlocked==5)
				{
					StartCoroutine(show_reward(1,2));
				}
				
				if(levels_unlocked==13)
				{
					StartCoroutine(show_reward(1,2));
				}

				if(levels_unlocked==22)
				{
					StartCoroutine(show_reward(2,1));
				}
				
				if(levels_unlocked==31)
				{
					StartCoroutine(show_reward(1,3));
				}
				
				if(levels_unlocked==45)
				{
					StartCoroutine(show_reward(1,1));
				}

				levels_unlocked+=1;

				PlayerPrefs.SetInt("levels_unlocked",levels_unlocked);

			}
			
			StartCoroutine(check_is_heyzap_avail());

			if(mode==1)
				Camera.main.SendMessage("play_mission_accomplish_sound",SendMessageOptions.DontRequireReceiver);
			else if(mode==2)
				GameObject.FindGameObjectWithTag("first_person_cam").SendMessage("play_mission_accomplish_sound",SendMessageOptions.DontRequireReceiver);

			
			
			ingame_penel.SetActive(false);
			pause_panel.SetActive(false);
			mobile_controls.SetActive(false);
			level_success obj=level_success_panel.GetComponent<level_success>();
			// The flags are: score reached, enough more-than hits, health at or above the
			// threshold, and elapsed time within star_time.
			obj.set_game_values(current_score>=total_score_req,
			                    current_more_than>=req_more_than,
			                    player_health>=more_than_health,
			                    time_remain<=env_meta_script.star_time,
			                    current_score,
			                    total_coins);
			
			
		}
		else
		{
			ingame_penel.SetActive(false);
			pause_panel.SetActive(false);
			level_fail_panel.SetActive(true);
			
			show_ads();
			if(mode==1)
				Camera.main.SendMessage("play_dead_sound",SendMessageOptions.DontRequireReceiver);
			else if(mode==2)
				GameObject.FindGameObjectWithTag("first_person_cam").SendMessage("play_dead_sound",SendMessageOptions.DontRequireReceiver);
		}

	}


	public void set_level_success_again()
	{
		calculate_scores();
		Invoke("make_game_end_mode",0.2f);
	}
	/// <summary>
	/// Polls once a frame until the success effect reports completion, then adds the rewards to the
	/// saved item counts and has the store controller reload them.
	/// </summary>
	public IEnumerator show_reward(int medi_kit_rewarded,int air_strike_rewarded)
	{
		while (!level_success.is_effect_completed)
        {
			yield return null;
        }
		PlayerPrefs.SetInt("medic_pack_count",PlayerPrefs.GetInt("medic_pack_count")+medi_kit_rewarded);
		PlayerPrefs.SetInt("air_strike_count",PlayerPrefs.GetInt("air_strike_count")+air_strike_rewarded);
		item_1_reward.text=medi_kit_rewarded.ToString();
		item_2_reward.text=air_strike_rewarded.ToString();
		store_controller.calculate_variable_values();
	}
	
	public void health_full()
	{
		player_health=100;
		health_slider.GetComponent<Image>().fillAmount=1.0f;
		health_value_count.text=player_health.ToString();
	}
	/// <summary>
	/// Clamps to 0..100 before filling the bar. Example: 130 becomes 100 for a fill of 1.0, and 45
	/// gives a fill of 0.45. It also clears shield_value.
	/// </summary>
	public void health_changes(int health_value)
	{
		player_health=health_value;
		shield_value=0;
		if(player_health>100)
		{
			player_health=100;
		}
		if(player_health<0)
		{
			player_health=0;
		}
		health_slider.GetComponent<Image>().fillAmount=player_health/100;
		health_value_count.text=player_health.ToString();
	}
	
	/// <summary>
	/// The shield count is stored, but this method shows no text for it.
	/// </summary>
	public void set_items_gui_values(int air_strike_value,int medic_pack_value,int shield_count_value,int stablizer_cound_value,int time_count_value)
	{

		total_air_strikes=air_strike_value;
		total_medic_packs=medic_pack_value;
		total_stablizer_packs=stablizer_cound_value;
		total_time_packs=time_count_value;
		total_shields=shield_count_value;
		
		
		air_strike_count.text=total_air_strikes.ToString();
		medi_kit_count.text=total_medic_packs.ToString();
		stablizer_count.text=total_stablizer_packs.ToString();
		time_count.text=total_time_packs.ToString();

	}



	/// <summary>
	/// Makes the joysticks opaque and clickable again; SetGuiFor3PS also refills health.
	/// </summary>
	public void Turn3rdPersonControlsOn()
	{
		mode=1;
		foreach(GameObject button in firstPersonButtons)
		{
			button.SetActive(false);
		}
		foreach(GameObject controls in thirdPersonButtons)
		{
			controls.SetActive(true);
		}

		foreach(GameObject stick in joystick)
		{
			stick.GetComponent<Image>().raycastTarget=true;
			Color tempcolor = stick.GetComponent<Image>().color;
			tempcolor.a = 1f;
			stick.GetComponent<Image>().color = tempcolor;
		}
		SetGuiFor3PS();
	}
	
	/// <summary>
	/// Hides the joysticks by zero alpha and disabled raycast instead of deactivating them, so
	/// Turn3rdPersonControlsOn can restore them.
	/// </summary>
	public void Turn1stPersonControlsOn()
	{
		mode=2;
		foreach(GameObject button in thirdPersonButtons)
		{
			button.SetActive(false);
		}
		foreach(GameObject controls in joystick)
		{
			controls.GetComponent<Image>().raycastTarget=false;
			Color tempcolor = controls.GetComponent<Image>().color;
			tempcolor.a = 0f;
			controls.GetComponent<Image>().color = tempcolor;
		}
		foreach(GameObject controls in firstPersonButtons)
		{
			controls.SetActive(true);
		}
		
		
		SetGuiForFPS();
	}
	
	public void TurnAllControlsOff()
	{
		foreach(GameObject button in thirdPersonButtons)
		{
			button.SetActive(false);
		}
		foreach(GameObject controls in firstPersonButtons)
		{
			controls.SetActive(false);
		}
		foreach(GameObject controls in joystick)
		{
			controls.GetComponent<Image>().raycastTarget=false;
			Color tempcolor = controls.GetComponent<Image>().color;
			tempcolor.a = 0f;
			controls.GetComponent<Image>().color = tempcolor;
		}
	}
	
	/// <summary>
	/// Re-fetches the env component, then passes the time used so far to time_controller.add_time.
	/// Example: total 120 with 80 left passes 40.
	/// </summary>
	public void SetGuiForFPS()
	{
		time_remain_text=time_remain_fps;
		env_meta_script=GameObject.FindGameObjectWithTag("env").GetComponent<array_start_pos>();
		float time_minus=env_meta_script.total_time;
		time_minus=time_minus-time_remain;
		
		
		time_script.add_time(time_minus);
		
		total_score_req=env_meta_script.require_score;
		
		update_gui();
	}
	
	public void SetGuiFor3PS()
	{
		time_remain_text=time_remain_3ps;
		env_meta_script=GameObject.FindGameObjectWithTag("env").GetComponent<array_start_pos>();
		float time_minus=env_meta_script.total_time;
		time_minus=time_minus-time_remain;
		
		time_script.add_time(time_minus);
		
		total_score_req=env_meta_script.require_score;
		
		update_gui();
		health_full();
	}


	/// <summary>
	/// Reloads the active scene with normal time scale.
	/// </summary>
	public void start_play()
	{
		Time.timeScale=1.0f;
		Application.LoadLevel(Application.loadedLevel);
	}
	public void refresh_values()
	{
		store_controller.calculate_variable_values();
		
		int missile_count=PlayerPrefs.GetInt("saved_missiles",0);
		
		if(missile_count>last_saved_missile_count && rocket_launcher_obj!=null)
		{
			int missile_added=(missile_count-last_saved_missile_count);
		}
		else if(rocket_launcher_obj!=null)
		{
		}
	}
	
	
	
	
	
	
	
	/// <summary>
	/// Uses scaled time, so while the game is paused can_fire stays false until time resumes.
	/// </summary>
	public IEnumerator permit_to_fire()
	{
		yield return new WaitForSeconds(0.3f);
		can_fire=true;
	}
	
	public void show_ads()
	{
		if(ads_obj!=null)
		{
			ads_counter++;
			ads_obj.SendMessage("start_ad");
		}
	}
	
	/// <summary>
	/// Runs after the success effect. It shows an ad when Playing_first_time is 0, then the rate
	/// prompt until "rate_us_propmt" is set. Otherwise the share prompt appears on odd counts: the
	/// first success takes the static count from 1 to 2, so share waits for the next one.
	/// </summary>
	public IEnumerator check_is_heyzap_avail()
	{
		while (!level_success.is_effect_completed)
        {
			yield return null;
        }
		if(PlayerPrefs.GetInt("Playing_first_time")==0)
		{
			show_ads();
		}
		
		rate_us_iterator++;
		
		if(PlayerPrefs.GetInt("rate_us_propmt",0)==0)
		{
			should_show_rate_us=true;
			rate_us_panel.SetActive(true);
		}
		else if(PlayerPrefs.GetInt("share_us_propmt",0)==0 && rate_us_iterator%2==1)
		{
			should_show_rate_us=false;
			rate_us_panel.SetActive(false);
			share_us_panel.SetActive(true);
		}
		else 
		{
			rate_us_panel.SetActive(false);
			share_us_panel.SetActive(false);
		}
		PlayerPrefs.SetInt("Playing_first_time",0);
		next_button.SetActive(true);
	}
	
	public void added_coins_panel_ok_button()
	{
		added_coins_panel.SetActive(false);
	}
	
	
	public void fb_open()
	{
	}
	
	/// <summary>
	/// Adds total_coins to the saved total a second time, then doubles the displayed amount.
	/// Example: 69 earned is saved again, and 138 is shown.
	/// </summary>
	public void reward_video_add_coins()
	{
		int cash_value=PlayerPrefs.GetInt("total_coins");
		cash_value+=total_coins;
		PlayerPrefs.SetInt("total_coins",cash_value);
		
		doubled_panel.SetActive(true);
		total_coins+=total_coins;
		double_coins_text.text=total_coins.ToString();
		game_end_total_coins.text=total_coins.ToString();
		
	}
	public void share_add_coins()
	{
		int cash_value=PlayerPrefs.GetInt("total_coins");
		cash_value+=100;
		PlayerPrefs.SetInt("total_coins",cash_value);
		
		total_coins=total_coins+100;
		game_end_total_coins.text=total_coins.ToString();
	}
	/// <summary>
	/// Setting "share_us_propmt" to 1 stops the share prompt in check_is_heyzap_avail from showing
	/// again, and the share pays 100 coins.
	/// </summary>
	public void share_game()
	{
		Share fb=(Share)FindObjectOfType(typeof(Share));
		fb.share_game();
		share_add_coins();
		PlayerPrefs.SetInt("share_us_propmt",1);
		share_us_panel.SetActive(false);
		share_added_coins.SetActive(true);
	}
	public void simple_share()
	{
		Share fb=(Share)FindObjectOfType(typeof(Share));
		fb.share_game();
	}
	public void share_close_btn()
	{
		share_us_panel.SetActive(false);
	}
	
	
	public void ok_pressed_doubled()
	{
		doubled_panel.SetActive(false);
	}
	public void ok_pressed_share_added_coins()
	{
		share_us_panel.SetActive(false);
		share_added_coins.SetActive(false);
	}
	public void open_nec_panel()
	{
		nec_panel.SetActive(true);
		adv_obj.SetActive(false);
	}
	public void remove_ads()
	{
		if(ads_obj==null)
		{
			ads_obj=GameObject.FindGameObjectWithTag("ads_obj");
		}
		if(ads_obj!=null)
		{
			ads_obj.SendMessage("buy_remove_ads");
		}
	}
	public void more_cash()
	{
		nec_panel.SetActive(true);
	}


    /// <summary>
    /// Makes the action image fully opaque; raycastTarget is restored only when a prior exit has
    /// cleared once_raycast.
    /// </summary>
    public void player_Trigger_Enter()
    {
        Color tempcolor = action_image.GetComponent<Image>().color;
        tempcolor.a = 1f;
        action_image.GetComponent<Image>().color = tempcolor;
        if(!once_raycast){
        action_image.GetComponent<Image>().raycastTarget = true;
            once_raycast = true;
        }
    }

    /// <summary>
    /// Dims the image to 0.3 alpha and disables clicks once per enter/exit pair.
    /// </summary>
    public void player_Trigger_Exit()
    {
        Color tempcolor = action_image.GetComponent<Image>().color;
        tempcolor.a = 0.3f;
        action_image.GetComponent<Image>().color = tempcolor;
        if(once_raycast){
        action_image.GetComponent<Image>().raycastTarget = false;
            once_raycast = false;
        }
    }

    /// <summary>
    /// The crouch image changes only its alpha; its raycastTarget is not changed.
    /// </summary>
    public void Cruoch_trigger_Enter()
    {
        Color tempcolor = crouch_image.GetComponent<Image>().color;
        tempcolor.a = 1f;
        crouch_image.GetComponent<Image>().color = tempcolor;
    }

    public void Cruoch_trigger_Exit()
    {
        Color tempcolor = crouch_image.GetComponent<Image>().color;
        tempcolor.a = 0.3f;
        crouch_image.GetComponent<Image>().color = tempcolor;
    }



}
