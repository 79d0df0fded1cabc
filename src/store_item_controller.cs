/*
 * Manages consumable store items, keeping their counts in PlayerPrefs and mirroring them on the
 * in-game GUI. Awake seeds any missing PlayerPrefs keys, and Start loads the counts and pushes
 * them to the GUI. Each use method checks its count, triggers the effect on another object, then
 * decrements, saves and refreshes the GUI. The shield count is loaded and shown, but no method
 * here spends it.
 */
using UnityEngine;

public class store_item_controller : MonoBehaviour {

	GameObject player;
	GameObject fps_player;
	InGameGUI gui_script;

	int air_strike_count;
	bool can_bombar;
	int medic_pack_count;
	int shield_count;
	int stablizer_count;
	int time_count;

	public GameObject jet;

	void Awake(){
		set_player_prefs ();
	}

	// Use this for initialization
	void Start () {

		calculate_variable_values ();

		gui_script = GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<InGameGUI>();

		set_gui_values ();

		can_bombar = true;



		// Either player object may be absent at Start; the use methods look it up again when
		// needed.
		if(GameObject.FindGameObjectWithTag("Player"))

            player=GameObject.FindGameObjectWithTag("Player");

		if(GameObject.FindGameObjectWithTag("first_person"))

			fps_player=GameObject.FindGameObjectWithTag("first_person");
        

    

    }
	
	/// <summary>
	/// Only missing keys are written, so saved counts survive between sessions. On first run there
	/// is one of each item except shields, which start at zero.
	/// </summary>
	public void set_player_prefs(){
		if (!PlayerPrefs.HasKey ("air_strike_count")) {
			PlayerPrefs.SetInt ("air_strike_count",1);
		}
		if (!PlayerPrefs.HasKey ("medic_pack_count")) {
			PlayerPrefs.SetInt ("medic_pack_count",1);
		}
		if (!PlayerPrefs.HasKey ("shield_count")) {
			PlayerPrefs.SetInt ("shield_count",0);
		}
		if (!PlayerPrefs.HasKey ("stablizer_count")) {
			PlayerPrefs.SetInt ("stablizer_count",1);
		}
		if (!PlayerPrefs.HasKey ("time_count")) {
			PlayerPrefs.SetInt ("time_count",1);
		}
	}
	public void calculate_variable_values(){
	
		air_strike_count = PlayerPrefs.GetInt ("air_strike_count");
		medic_pack_count = PlayerPrefs.GetInt ("medic_pack_count");
		stablizer_count = PlayerPrefs.GetInt ("stablizer_count");
		time_count = PlayerPrefs.GetInt ("time_count");
		shield_count = PlayerPrefs.GetInt ("shield_count");

		// gui_script is still null if this runs before Start finds it, so the refresh is skipped
		// then.
		if (gui_script != null) {
			set_gui_values ();
		}
	}
	public void set_gui_values(){
		gui_script.set_items_gui_values (air_strike_count, medic_pack_count, shield_count, stablizer_count, time_count);
	}

	//----------AIr Strike--------

	public void bombard_enemies(){
	
		// The count is checked before the shot plays, and consume_air_strike checks it again
		// before decrementing.
		if (air_strike_count > 0) {
			guided_golden_shot gs = FindObjectOfType(typeof(guided_golden_shot)) as guided_golden_shot;

			gs.play_golden_shot ();
			consume_air_strike ();
		}
	}

	public void consume_air_strike(){
		if (air_strike_count > 0) {
			air_strike_count--;
			PlayerPrefs.SetInt ("air_strike_count", air_strike_count);
		} 
		set_gui_values ();
	}


	//-------------- Use Medic Kit--------

	public void use_medic_kit(){
		// If the player reference is missing, it is looked up and the method retries once it is
		// found. If the player exists but no packs remain, nothing happens.
		if (player != null && medic_pack_count>0) {
			player.SendMessage ("use_medic_kit");
			medic_pack_count--;
			PlayerPrefs.SetInt ("medic_pack_count", medic_pack_count);

			set_gui_values ();
			gui_script.health_full ();
		} else if(player==null){
			player=GameObject.FindGameObjectWithTag("Player");
			if (player != null) {
				use_medic_kit ();
			}
		}
	}


	//-------------- Stablizer--------

	public void use_stablizer(){
		// This follows the same lookup-and-retry pattern as the medic kit, but targets the
		// first-person object.
		if (fps_player != null && stablizer_count>0) {
			fps_player.SendMessage ("use_stablizer");
			stablizer_count--;
			PlayerPrefs.SetInt ("stablizer_count", stablizer_count);
			set_gui_values ();
		}else if (fps_player==null) {
			fps_player = GameObject.FindGameObjectWithTag ("first_person");
			if (fps_player != null) {
				use_stablizer ();
			}
		}
	}


	//-------------- Add Time--------

	public void add_time(){
		if (time_count > 0) {
			time_controller tc = FindObjectOfType(typeof(time_controller)) as time_controller;
			// Each use adds 15 seconds to the time controller.
			tc.add_time (15.0f);

			time_count--;
			PlayerPrefs.SetInt ("time_count", time_count);

			set_gui_values ();
		}
	}
}
