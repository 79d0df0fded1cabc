using UnityEngine;

/// <summary>
/// The menu's settings, kept across scenes.
/// </summary>
public class GameManager1 : MonoBehaviour {

	// 1 is sound on, 0 off.
	public static float sound_volume=1;
	// Set when a won level goes on to the menu, so it opens at the weapon selection.
	public static bool make_weapon_selection;
}
