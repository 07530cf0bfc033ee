using UnityEngine;

/// <summary>
/// An attacker that hurts the player each interval while the object with its target tag is in range.
/// </summary>
public class NPCAttack : MonoBehaviour
{
    public string targetTag = "Player";
    public float damage = 5f;
    public float range = 30f;
    public float attackInterval = 1f;
    float timer;

    public delegate void PlayerHealth(float damage);
    public static event PlayerHealth ConsumePlayerHealth;

    void Update()
    {
        timer += Time.deltaTime;
        if (timer < attackInterval)
            return;
        timer = 0;
        GameObject target = GameObject.FindWithTag(targetTag);
        if (target != null && (target.transform.position - transform.position).magnitude <= range && ConsumePlayerHealth != null)
            ConsumePlayerHealth(damage);
    }
}
