using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the success panel: shows a star for each goal met, the score and the coins of a won level.
/// </summary>
public class level_success : MonoBehaviour {

	// show_reward and check_is_heyzap_avail wait for this.
	public static bool is_effect_completed;
	// Score, rings, health and time goals, in that order.
	public GameObject[] stars;
	public Text score_text,coins_text;

	public void set_game_values(bool score_met,bool rings_met,bool health_met,bool time_met,int score,int coins){
		bool[] met={score_met,rings_met,health_met,time_met};
		for(int i=0;i<stars.Length;i++)
		{
			stars[i].SetActive(met[i]);
		}
		score_text.text=score.ToString();
		coins_text.text=coins.ToString();
		is_effect_completed=true;
	}
}
