using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A "+N" popup for the score, time or bullets added; hides itself a second later.
/// </summary>
public class text_popup : MonoBehaviour {

	public void set_text(int value){
		show(value);
	}

	public void set_added_text(int value){
		show(value);
	}

	void show(int value){
		GetComponent<Text>().text="+"+value;
		Invoke("hide",1f);
	}

	void hide(){
		gameObject.SetActive(false);
	}
}
