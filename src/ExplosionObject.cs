/*
 * On spawn, optionally plays one random clip at this position, then creates Num copies of Prefab
 * scattered around it. Each copy is scaled, pushed by a random force if it has a Rigidbody, and
 * destroyed after LifeTimeObject seconds.
 */
using UnityEngine;

public class ExplosionObject : MonoBehaviour {

    public Vector3 Force;
    public GameObject Prefab;
    public int Num;
    public int Scale = 20;

    public AudioClip[] Sounds;

    public float LifeTimeObject = 2f;
    public bool RandomScale;

    // Use this for initialization
    void Start()
    {

        // Play sound
        if (Sounds.Length > 0 && GameManager1.sound_volume > 0)
        {
            // Integer Random.Range excludes its upper bound, so any index from 0 to Sounds.Length
            // - 1 can be picked.
            AudioSource.PlayClipAtPoint(Sounds[UnityEngine.Random.Range(0, Sounds.Length)], transform.position);
        }


        // Add prefab explosion
        if (Prefab) for (int i = 0; i < Num; i++)
        {

            // Random position
            Vector3 RandomPosition = new Vector3(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 20), UnityEngine.Random.Range(-10, 10)) / 10;
            // The offsets come from integer ranges divided by 10: x and z fall in -1.0..0.9 and y
            // in -1.0..1.9, so the pieces lean upward.
            GameObject CreatePrefab = Instantiate(Prefab, transform.position + RandomPosition, transform.rotation);
            Destroy(CreatePrefab, LifeTimeObject);

            //  Random scale
            float _scale = Scale;
            // Both arguments are ints, so the result is 1..Scale-1; with Scale 20 that is 1 to 19.
            if (RandomScale) _scale = UnityEngine.Random.Range(1, Scale);
            // A zero or negative Scale leaves the prefab's own scale untouched.
            if (_scale > 0) CreatePrefab.transform.localScale = new Vector3(_scale, _scale, _scale);



            // Add random force
            if (CreatePrefab.GetComponent<Rigidbody>())
            {

                // Each axis is drawn independently between -Force and +Force, so a Force.x of 5
                // gives -5..5.
                Vector3 Force_ = new Vector3(UnityEngine.Random.Range(-Force.x, Force.x), UnityEngine.Random.Range(-Force.y, Force.y), UnityEngine.Random.Range(-Force.z, Force.z));

                CreatePrefab.GetComponent<Rigidbody>().AddForce(Force_);
            }
        }


    }

}
