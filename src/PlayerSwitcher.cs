/*
 * Toggles the player between a first-person rig and a third-person rig, each a body plus its own
 * camera, and keeps the in-game GUI controls matched to the active rig. Awake picks the starting
 * rig from two flags on the object tagged "env". Start turns on the matching controls. The two
 * public switch methods swap rigs at runtime and, when a next milestone is set, ask the
 * environment to activate its range.
 */
using UnityEngine;

public class PlayerSwitcher : MonoBehaviour {

	public GameObject firstPerson;
	public GameObject firstPersonCamera;
	public GameObject thirdPerson;
	public GameObject thirdPersonCamera;

	InGameGUI ingameGuiScript;
	array_start_pos env_scipt;

	// Use this for initialization
	void Awake () {

		ingameGuiScript = GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<InGameGUI>();
		env_scipt = GameObject.FindGameObjectWithTag ("env").GetComponent<array_start_pos> ();
		// If neither flag is set, both rigs keep the active state they had in the scene.
		if (env_scipt.first_shooting) {
			thirdPerson.SetActive(false);
			thirdPersonCamera.SetActive(false);
			firstPerson.SetActive(true);
			firstPersonCamera.SetActive(true);
		}else if(env_scipt.first_physical){
			firstPerson.SetActive(false);
			firstPersonCamera.SetActive(false);
			thirdPerson.SetActive(true);
			thirdPersonCamera.SetActive(true);
		}
	}

	void Start(){
		// Controls are switched here rather than in Awake because Unity runs every object's Awake
		// before any Start, so the GUI script found in Awake has finished its own Awake by now.
		if (env_scipt.first_shooting) {
			ingameGuiScript.Turn1stPersonControlsOn ();
		} else if (env_scipt.first_physical) {
			ingameGuiScript.Turn3rdPersonControlsOn ();
		}
	}

	public void SwitchToThirdPerson () {
		firstPerson.SetActive(false);
		firstPersonCamera.SetActive(false);
		thirdPerson.SetActive(true);
		thirdPersonCamera.SetActive(true);

		if (env_scipt.next_milestone!=null) {
			env_scipt.SendMessage ("ActivateNextMileStoneRange");
		}

		ingameGuiScript.Turn3rdPersonControlsOn ();
	}

	public void SwitchToFirstPerson(){
		thirdPerson.SetActive (false);
		thirdPersonCamera.SetActive (false);
		firstPerson.SetActive (true);
		firstPersonCamera.SetActive (true);

		if (env_scipt.next_milestone!=null) {
			env_scipt.SendMessage ("ActivateNextMileStoneRange");
		}

		ingameGuiScript.Turn1stPersonControlsOn ();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
