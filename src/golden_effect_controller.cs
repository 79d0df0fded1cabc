using UnityEngine;

public class golden_effect_controller : MonoBehaviour {

	// True while the golden shot plays; enemies hold their fire.
	public static bool is_golden_bullet;
}
