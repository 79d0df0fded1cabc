using UnityEngine;
using UnityEngine.UI;

public class health_bar_controller : MonoBehaviour {

	Image fg_image_bar;
	public GameObject fg_object;

	// Use this for initialization
	void Awake () {
	
		fg_image_bar = gameObject.GetComponent<Image>();
	}
	
	public void change_health(int health_value){
		float hp = health_value / 100f;		//making it value from zero to one
		hp = Mathf.Clamp01(hp);

		// Fraction of the bar lost; with dec scaled by 1.5 and negated, health 70 gives an x
		// offset of -0.45.
		float dec = 1f - hp;

		dec += dec * 0.5f;
		dec *= -1;

		fg_object.transform.localScale = new Vector3(hp,1f,1f);
		fg_object.transform.localPosition = new Vector3(dec,0,0);
		
	}

}
