using UnityEngine;

/// <summary>
/// The level's data, on the env object: the first range's goals, its timer, which range comes
/// first, and the next range, inactive until it is reached.
/// </summary>
public class array_start_pos : MonoBehaviour {

	public int require_score,total_bullets,more_than_rings,more_than_value,save_bullets;
	public float more_than_health_value,total_time,star_time;
	public bool first_physical,first_shooting;
	public GameObject next_milestone;

	/// <summary>
	/// Cleared once activated, so that the next completion wins the level.
	/// </summary>
	public void ActivateNextMileStoneRange(){
		next_milestone.SetActive(true);
		next_milestone=null;
	}
}
