/*
 * On start, plays one random sound and spawns Num copies of Prefab around this position as debris.
 * Each copy is scaled, pushed with a random force if it has a Rigidbody, and destroyed after
 * LifeTimeObject seconds.
 */
using UnityEngine;

public class ExplosionObject : MonoBehaviour
{
    public Vector3 Force;
    public GameObject Prefab;
    public int Num;
    public AudioClip[] Sounds;
    public bool RandomScale;
    public int Scale = 20;
    public float LifeTimeObject = 2;
    void Start()
    {
        if (Sounds.Length > 0)
        AudioSource.PlayClipAtPoint(Sounds[Random.Range(0, Sounds.Length)], transform.position);

        if (Prefab) {
            for (int i = 0; i < Num; i++)
            {
                // The integer Random.Range excludes its maximum, so after dividing by 10 the
                // offsets run from -1.0 to 0.9 on x and z and from -1.0 to 1.9 on y, placing
                // debris mostly upward.
                Vector3 randomPos = new Vector3(Random.Range(-10, 10), Random.Range(-10, 20), Random.Range(-10, 10)) / 10;
                GameObject newbody = Instantiate(Prefab, transform.position + randomPos, transform.rotation);
                Destroy(newbody, LifeTimeObject);
                float newscale = Scale;
                if (RandomScale)
                    newscale = Random.Range(1, Scale);
                // A scale of zero or less keeps the prefab's own scale.
                if (newscale > 0)
                    newbody.transform.localScale = new Vector3(newscale, newscale, newscale);

                if (newbody.GetComponent<Rigidbody>()) 
                {
                    Vector3 randomforce = new Vector3(Random.Range(-Force.x,Force.x), Random.Range(-Force.y, Force.y), Random.Range(-Force.z, Force.z));
                    newbody.GetComponent<Rigidbody>().AddForce(randomforce);
                }

            }
        }

    }

}
