using UnityEngine;

public class enemy_spawner : MonoBehaviour {

	// Rockets a level allows.
	public static int max_rockets;
}
