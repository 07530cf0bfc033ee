/*
 * Tells the game manager an enemy died only when the killer has a PlayerController among its
 * children, then runs the base death handling.
 */
using UnityEngine;

public class EnemyDead : FlightOnDead
{
    public int ScoreAdd = 250;

	void Start ()
    {
    }
	
    public override void OnDead(GameObject killer)
    {
        if (killer && killer.GetComponentInChildren<PlayerController>())
        {
            Debug.Log("Yes");
            GamePlayManager.EnemyDied();
        }
        base.OnDead(killer);
    }

}
