using UnityEngine;

/// <summary>
/// Counts the level's time down while the game plays, and adds the time of a time pack.
/// </summary>
public class time_controller : MonoBehaviour {

	InGameGUI gui_script;

	// Looked up in Awake, as add_time may come from another script's Start.
	void Awake(){
		gui_script=GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
	}

	void Update(){
		if(gui_script.Mode!=0)
			return;
		gui_script.time_remain-=Time.deltaTime;
		gui_script.update_time_gui();
	}

	public void add_time(float seconds){
		gui_script.time_remain+=seconds;
		gui_script.update_time_gui();
	}
}
