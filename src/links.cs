using UnityEngine;

public class links : MonoBehaviour {

	// The game's store page.
	public static string rate_us_link="market://details?id="+Application.identifier;
}
