/*
 * Shows saved progress on start: the unlocked level count, saved as 1 on first run, appears as
 * text and as a bar filled to that count over 20.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level_Fill : MonoBehaviour {

	public Text level_no;
	public Image progress_bar;
	int total=20;
	// Use this for initialization
	void Start () {
		if(!PlayerPrefs.HasKey("levels_unlocked")){
			PlayerPrefs.SetInt ("levels_unlocked", 1);
		}
		int levels_unlocked=PlayerPrefs.GetInt ("levels_unlocked");
		// Float casts avoid integer division, which would give 0 here; for example, 5 unlocked
		// gives a fill of 0.25.
		float progress = (float)levels_unlocked / (float)total;
		progress_bar.fillAmount = progress;
		level_no.text = levels_unlocked.ToString ();
			
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
