/*
 * Tests a health bar over time: one coroutine sends change_health with 70, 35, then 0, at about 2,
 * 5 and 10 seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class tester : MonoBehaviour {


	int health;
	public GameObject health_bar_obj;


	
	void Start () {
		
		StartCoroutine("first_time");
	
	}

	IEnumerator first_time(){

		yield return new WaitForSeconds(2f);

		health = 70;
		// SendMessage finds change_health by name on health_bar_obj's components.
		health_bar_obj.SendMessage("change_health", health);
		print("called 1");
		yield return new WaitForSeconds(3f);

		health = 35;
		health_bar_obj.SendMessage("change_health", health);
		print("called 2");
		yield return new WaitForSeconds(5f);

		health = 0;
		health_bar_obj.SendMessage("change_health", health);
		print("called 3");

	}
}
