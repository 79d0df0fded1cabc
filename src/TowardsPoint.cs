/*
 * Moves and turns the object toward a target handed in through AssignTarget, then switches itself
 * off once it is within 0.1 units.
 */
using UnityEngine;

public class TowardsPoint : MonoBehaviour {

    private bool can_move;
    private Transform target;

	// Use this for initialization
	void Start ()
    {
        
	}

    public void AssignTarget(Transform _target)
    {
        target = _target;
        // Update moves nothing until this call sets the flag.
        can_move = true;
    }
    void Update()
    {
        if (can_move)
        {
            // Moves at most 5 units per second, so the arrival time grows with distance.
            transform.position = Vector3.MoveTowards(transform.position, target.position, Time.deltaTime * 5f);

            Quaternion new_rot = Quaternion.LookRotation(target.position - transform.position);
            // Slerp with a per-frame factor eases the turn, so facing lags behind the movement.
            transform.rotation = Quaternion.Slerp(transform.rotation, new_rot, Time.deltaTime * 1f);

            float _distance = Vector3.Distance(transform.position, target.position);

            if (_distance < 0.1)
            {
                can_move = false;
                // Disabling the component stops further Update calls.
                this.enabled = false; // disable movement
            }
        }
    }
}
