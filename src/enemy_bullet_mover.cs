using UnityEngine;

/// <summary>
/// An enemy's bullet: flies to its target and is gone on arrival.
/// </summary>
public class enemy_bullet_mover : MonoBehaviour {

	public Vector3 target;
	public float speed=20f;

	void Update(){
		transform.position=Vector3.MoveTowards(transform.position,target,speed*Time.deltaTime);
		if(Vector3.Distance(transform.position,target)<0.1f)
		{
			Destroy(gameObject);
		}
	}
}
