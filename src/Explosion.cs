/*
 * On start, plays one random sound from Sounds at this position and pushes every rigidbody within
 * Radius away from it with strength Force.
 */
using System;
using UnityEngine;

public class Explosion : MonoBehaviour
{
    public int Force;
    public int Radius;
    public AudioClip[] Sounds;

    void Start()
    {

        Vector3 pos = transform.position;
        Collider[] colliders =  Physics.OverlapSphere(pos, Radius);

        if (Sounds.Length > 0)
        AudioSource.PlayClipAtPoint(Sounds[UnityEngine.Random.Range(0, Sounds.Length)], transform.position);

        // The last argument of 3 is the upwards modifier, so pushed bodies are also lifted as well
        // as thrown outward.
        foreach (Collider hit in colliders) {
            if (hit.GetComponent<Rigidbody>())
                hit.GetComponent<Rigidbody>().AddExplosionForce(Force, pos, Radius, 3F);
        }

    }

}
