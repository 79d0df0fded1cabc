using UnityEngine;

/// <summary>
/// Sits on the ingamegui object beside InGameGUI: holds the level being played and ends the game.
/// </summary>
public class GameManager : MonoBehaviour {

	public static int level_no=1;

	public void game_win_called(){
		GetComponent<InGameGUI>().game_is_ended(true);
	}

	public void game_lost_called(){
		GetComponent<InGameGUI>().game_is_ended(false);
	}
}
