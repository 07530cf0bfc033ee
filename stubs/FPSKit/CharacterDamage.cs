// Stand-in for the FPS kit's CharacterDamage: hit points, and a death that is announced once.
using UnityEngine;

public class CharacterDamage : MonoBehaviour
{
    public delegate void EnemyDied();
    public static event EnemyDied EnemyKilled;

    public float hitPoints = 100f;
    bool dead;

    public void ApplyDamage(float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker, bool isPlayer, bool isExplosion)
    {
        if (dead)
            return;
        hitPoints -= damage;
        if (hitPoints > 0)
            return;
        dead = true;
        if (EnemyKilled != null)
            EnemyKilled();
        Destroy(gameObject);
    }
}
