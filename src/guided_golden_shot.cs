using UnityEngine;

/// <summary>
/// The air strike: every enemy soldier dies under the golden shot.
/// </summary>
public class guided_golden_shot : MonoBehaviour {

	public void play_golden_shot(){
		golden_effect_controller.is_golden_bullet=true;
		foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("enemy_soldier"))
		{
			enemy.SendMessage("die_with_air_strike");
		}
		golden_effect_controller.is_golden_bullet=false;
	}
}
