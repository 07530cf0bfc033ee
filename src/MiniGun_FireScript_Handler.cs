using UnityEngine;

/// <summary>
/// One minigun: while its fire button is held it shoots a ray from its muzzle (this transform) each
/// interval, and reports the enemies it hits.
/// </summary>
public class MiniGun_FireScript_Handler : MonoBehaviour
{
    public float fireInterval = 0.1f;
    public float range = 100f;
    public int firingMinY = -10;
    public int firingMaxY = 30;
    public int normalMinY = -40;
    public int normalMaxY = 80;
    bool isFiring;
    float timer;

    public delegate void BulletsFired(GameObject enemy);
    public static event BulletsFired GunBulletsFired;

    public delegate void YAxis(int minY, int maxY);
    public static event YAxis SetYAxis;

    /// <summary>
    /// The hero camera gets the gun's vertical limits when firing starts and the normal ones when it
    /// stops.
    /// </summary>
    public void fireButton_State(bool check)
    {
        if (check == isFiring)
            return;
        isFiring = check;
        timer = 0;
        if (SetYAxis != null)
            SetYAxis(check ? firingMinY : normalMinY, check ? firingMaxY : normalMaxY);
    }

    void Update()
    {
        if (!isFiring)
            return;
        timer -= Time.deltaTime;
        if (timer > 0)
            return;
        timer = fireInterval;
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.forward, out hit, range) && hit.transform.CompareTag("Enemy") && GunBulletsFired != null)
            GunBulletsFired(hit.transform.gameObject);
    }
}
