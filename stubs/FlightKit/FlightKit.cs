// Stand-in for the flight kit: flight, cameras, weapons, projectiles and damage, doing the plain work
// their names say.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FlightSystem : MonoBehaviour
{
    public float Speed = 20f;
    public float TurnSpeed = 45f;
    public bool SimpleControl;
    public bool DirectVelocity = true;
    public WeaponController WeaponControl;
    Vector2 axis;
    float turn;

    void Awake()
    {
        WeaponControl = GetComponent<WeaponController>();
    }

    /// <summary>x rolls, y pitches.</summary>
    public void AxisControl(Vector2 input) => axis = input;

    public void TurnControl(float input) => turn = input;

    public void SpeedUp(float input) => Speed += input;

    void FixedUpdate()
    {
        transform.Rotate(new Vector3(axis.y, turn, -axis.x) * TurnSpeed * Time.fixedDeltaTime);
        transform.position += transform.forward * Speed * Time.fixedDeltaTime;
    }
}

public class FlightView : MonoBehaviour
{
    public List<GameObject> Cameras = new List<GameObject>();
    int index;

    public void AddCamera(GameObject cam) => Cameras.Add(cam);

    /// <summary>The next camera becomes the only active one.</summary>
    public void SwitchCameras()
    {
        index = (index + 1) % Cameras.Count;
        for (int i = 0; i < Cameras.Count; i++)
            Cameras[i].SetActive(i == index);
    }
}

public class WeaponController : MonoBehaviour
{
    public GameObject Bullet, Rocket;
    public float FireRate = 0.2f;
    GameObject selected;
    float nextShot;

    public void RocketFire() => selected = Rocket;

    public void BulletFire() => selected = Bullet;

    /// <summary>Spawns the selected weapon, owned by this launcher, at most once each FireRate seconds.</summary>
    public void LaunchWeapon()
    {
        if (selected == null || Time.time < nextShot)
            return;
        nextShot = Time.time + FireRate;
        GameObject shot = Instantiate(selected, transform.position, transform.rotation);
        shot.GetComponent<WeaponBase>().Owner = gameObject;
    }
}

public class WeaponBase : MonoBehaviour
{
    public bool RigidbodyProjectile;
    public GameObject Owner;
    public int Damage = 20;

    void OnCollisionEnter(Collision collision)
    {
        GameObject other = collision.gameObject;
        if (other == Owner)
            return;
        DamageManager target = other.GetComponent<DamageManager>();
        if (target)
            target.ApplyDamage(Damage, Owner);
        Destroy(gameObject);
    }
}

public class DamageManager : MonoBehaviour
{
    public int HP = 100;
    bool dead;

    public void ApplyDamage(int damage, GameObject killer)
    {
        if (dead)
            return;
        HP -= damage;
        if (HP > 0)
            return;
        HP = 0;
        dead = true;
        foreach (FlightOnDead onDead in gameObject.components.OfType<FlightOnDead>().ToArray())
            onDead.OnDead(killer);
    }
}

public class FlightOnDead : MonoBehaviour
{
    public virtual void OnDead(GameObject killer)
    {
        Destroy(gameObject);
    }
}

public class Indicator : MonoBehaviour
{
    public Camera[] CockpitCamera;
}

public class RadarSystem : MonoBehaviour
{
}

public class AIController : MonoBehaviour
{
}
