/*
 * Steers a rocket instance that, in Start, finds the launcher, the "Target" object, the
 * distraction object and every "Enemy"-tagged object. Each LateUpdate, it turns toward the target
 * and moves velocity units along its forward axis. A collision stops the homing, raises
 * RocketFired if the rocket hit an enemy, and spawns an explosion.
 */
using UnityEngine;

public class HomingMissile_Launcher : MonoBehaviour
{

    public GameObject closestTarget;
    public GameObject rocketLauncher;
    public GameObject explosion;
    public GameObject noTarget;
    public GameObject target;
    public GameObject[] enemiesInScene;
    GameObject nearestEnemy;
    public float velocity;
    bool followTarget = true;
    public bool enemyFound;
    [HideInInspector]
    Vector3 vDirection;


    public delegate void RocketLauncherFired(GameObject enemy, HomingMissile_Launcher referenceObject);
    public static event RocketLauncherFired RocketFired;
    RaycastHit hit;

    void Start()
    {
        // The enemy list is captured only once, so enemies spawned later are not included.
        enemiesInScene = GameObject.FindGameObjectsWithTag("Enemy");
        rocketLauncher = GameObject.FindWithTag("Launcher");
        noTarget = GameObject.FindGameObjectWithTag("RocketDistraction");
        target = GameObject.FindGameObjectWithTag("Target");
    }

    void LateUpdate()
    {
        if (target != null && Physics.Linecast(rocketLauncher.transform.position, target.transform.position, out hit))
        {
            Debug.Log("blocked");
        }

        if (followTarget && target != null)
        {
            transform.LookAt(target.transform);
            // The step is not scaled by Time.deltaTime, so the speed depends on frame rate. For
            // example, 0.5 per frame is 30 units per second at 60 fps.
            transform.position += velocity * transform.forward;
        }
    }

    void onCompletePart1()
    {
        transform.LookAt(closestTarget.transform);
        iTween.MoveTo(gameObject, iTween.Hash("x", closestTarget.transform.position.x, "y", closestTarget.transform.position.y, "z", closestTarget.transform.position.z, "time", 1f));
    }

    /// <summary>
    /// Falls back to the distraction object when the list is empty or its first entry is null.
    /// </summary>
    void fireRocket()
    {
        if (enemiesInScene.Length > 0 && enemiesInScene[0] != null)
        {
            closestTarget = findClosestTarget();
            enemyFound = true;
        }
        else
        {
            closestTarget = noTarget;
        }
    }

    /// <summary>
    /// Compares squared distances, which keep the same order as real distances without a square
    /// root. Enemies at 3 and 4 units give 9 and 16, so the first is kept, and a tie keeps the
    /// earlier one.
    /// </summary>
    GameObject findClosestTarget()
    {
        float distance = Mathf.Infinity;

        for (int i = 0; i < enemiesInScene.Length; i++)
        {
            Vector3 diff = enemiesInScene[i].transform.position - rocketLauncher.transform.position;
            float curDistance = diff.sqrMagnitude;
            if (curDistance < distance)
            {
                nearestEnemy = enemiesInScene[i];
                distance = curDistance;
            }
        }
        // nearestEnemy persists between calls, so with no valid enemy it returns the previous pick.
        return nearestEnemy;
    }

    void OnCollisionEnter(Collision col)
    {
        followTarget = false;
        if (col.transform.CompareTag("Enemy"))
        {
            ApplyDamage(col.transform.gameObject);
            CreateExplosion();
        }
        else
        {
            CreateExplosion();
        }
    }


    void ApplyDamage(GameObject enemy)
    {
        if (RocketFired != null)
            RocketFired(enemy, this);
    }

    /// <summary>
    /// Hiding the mesh and first child while delaying Destroy by 5 s keeps the AudioSource alive to
    /// play the explosion sound; the explosion instance is removed on the same schedule.
    /// </summary>
    void CreateExplosion()
    {
        GameObject explode = Instantiate(explosion, transform.position, transform.rotation);
        GetComponent<AudioSource>().Play();
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        Destroy(explode, 5f);
        Destroy(gameObject, 5f);
    }

    public void DestroyGameobject()
    {
        Destroy(gameObject);
    }

}
