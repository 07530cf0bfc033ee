using UnityEngine;

/// <summary>
/// An enemy yacht: when its damage manager sinks it, the game counts a kill.
/// </summary>
public class YachtController : FlightOnDead
{
    public delegate void EnemyDied();
    public static event EnemyDied EnemyKilled;

    public override void OnDead(GameObject killer)
    {
        if (EnemyKilled != null)
            EnemyKilled();
        base.OnDead(killer);
    }
}
