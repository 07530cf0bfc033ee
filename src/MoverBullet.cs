/*
 * Moves a projectile each physics step and destroys it after Lifetime seconds. When
 * RigidbodyProjectile is false, velocity is set to its facing times Speed; otherwise the object is
 * turned to face its current velocity.
 */
using UnityEngine;

public class MoverBullet : WeaponBase
{
    public float Speed = 80;
    public float SpeedMax = 80;
    public float SpeedMult = 1f;
    public int Lifetime;

    // Use this for initialization
    void Start()
    {
        Destroy(gameObject, Lifetime);
    }

    void FixedUpdate()
    {
        if (!GetComponent<Rigidbody>())
            return;

        if (!RigidbodyProjectile)
            GetComponent<Rigidbody>().velocity = transform.forward * Speed;
        else {
            if(GetComponent<Rigidbody>().velocity.normalized != Vector3.zero)
            transform.forward = GetComponent<Rigidbody>().velocity.normalized;
        }


        // Speed grows by SpeedMult per second until it reaches SpeedMax. With the default values
        // Speed starts equal to SpeedMax, so it stays at 80.
        if (Speed < SpeedMax)
        {
            Speed += SpeedMult * Time.fixedDeltaTime;
        }

    }
}
