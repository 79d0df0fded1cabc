using UnityEngine;

public class dest_positions : MonoBehaviour {

	/// <summary>
	/// Destination points, filled in from the inspector.
	/// </summary>
	public Transform[] dest_pos;

	// Use this for initialization
	void Start () {
	
	}
	

}
