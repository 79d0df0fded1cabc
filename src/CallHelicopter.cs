/*
 * Runs a scripted helicopter pickup. Call_Helicopter spawns the helicopter at a tagged point,
 * turns off the third-person camera and sets flags so that Update flies the helicopter and the
 * main camera toward their targets. On the first arrival the ladder is enabled as a falling
 * physics body. When ladder_func runs, the ladder is parented to the helicopter and this object
 * moves to the gizmo point. There it is also parented, and the target switches to a final tagged
 * point. Two seconds later can_move_enable restarts the flight, and arriving there sends
 * set_level_success_again to the tagged GUI object.
 */
using UnityEngine;

public class CallHelicopter : MonoBehaviour
{
    public Transform end_cam_pos;
    public GameObject helicopter_prefab, ladder ;
    public Transform gizmo;

    GameObject helicopter;
    bool can_move = false;
    Transform spwan_pos;
    Transform end_pos;
    bool forward=false;
    bool cam_rotation = false;
    bool to_final_point = false ;

    private void Start()
    {
   

    }


    public void Call_Helicopter()
    {
        spwan_pos = GameObject.FindGameObjectWithTag("heli_spwan_pos").transform;
        end_pos = GameObject.FindGameObjectWithTag("heli_end_pos").transform;
        helicopter = Instantiate(helicopter_prefab, spwan_pos.position, Quaternion.identity);
        can_move = true ;

        Camera.main.gameObject.GetComponent<vThirdPersonCamera>().enabled = false;
        cam_rotation = true;

    }

    private void Update()
    {
        if(can_move)
        {

            // MoveTowards at 5 units per second never overshoots, so the helicopter ends exactly
            // on end_pos and the 0.1 check below succeeds; for example, 20 units away takes about
            // 4 seconds.
            helicopter.transform.position = Vector3.MoveTowards(helicopter.transform.position, end_pos.position, Time.deltaTime * 5f);
            Quaternion _lookRotation = Quaternion.LookRotation(end_pos.position - helicopter.transform.position);
            helicopter.transform.rotation = Quaternion.Slerp(helicopter.transform.rotation, _lookRotation, Time.deltaTime * 1f);
            float dist = Vector3.Distance(helicopter.transform.position, end_pos.position);
            if(dist<0.1f)
            {
                can_move = false ;
                ladder.SetActive(true);
                ladder.GetComponent<Rigidbody>().isKinematic = false;
                ladder.GetComponent<Rigidbody>().useGravity = true;
                // to_final_point is set only by can_move_enable, so the first arrival just drops the
                // ladder, and the success message is sent only on arrival at the final point.
                if (to_final_point == true)
                {
                    GameObject.FindGameObjectWithTag("ingamegui").SendMessage("set_level_success_again");
                    to_final_point = false;  
                }

            }
        }

            if(cam_rotation)
            {

            Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, end_cam_pos.position, Time.deltaTime * 1f);
            // The camera aims at the helicopter's target, end_pos, not at end_cam_pos, so it keeps
            // watching the arrival point while it drifts at 1 unit per second.
            Quaternion _lookRotation = Quaternion.LookRotation(end_pos.position - Camera.main.transform.position);
            Camera.main.transform.rotation = Quaternion.Slerp(Camera.main.transform.rotation, _lookRotation, Time.deltaTime * 1f);
            float dist_cam = Vector3.Distance(Camera.main.transform.position, end_cam_pos.position);
            if(dist_cam<0.1)
            {
                cam_rotation = false ;
            }

            }


        if(forward)
        {
            transform.position = Vector3.MoveTowards(transform.position, gizmo.position, Time.deltaTime*2f);
            float dist = Vector3.Distance(transform.position, gizmo.transform.position); 
            if(dist<0.1f)
            {
                forward = false ;
                transform.parent = helicopter.transform;
                // Parenting happens first, so the next flight to the final tagged point carries
                // this object along with the helicopter.
                end_pos = GameObject.FindGameObjectWithTag("heli_total_end_pos").transform;
                cam_rotation = false;
                Invoke("can_move_enable", 2f);
     
   }

        }     

    }
    

    void can_move_enable()
    {
        can_move = true;
        to_final_point = true;
        cam_rotation = true;
   
    }


    void ladder_func()
    {
        ladder.transform.parent = helicopter.transform;
        forward = true  ;
    }

    
}
