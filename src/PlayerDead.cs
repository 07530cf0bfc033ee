/*
 * On death, shows the level-failed dialogue through the assigned UI manager and does not call the
 * base death handling.
 */
using UnityEngine;

public class PlayerDead : FlightOnDead
{
    public GpUiManager gpUiManager;

    public override void OnDead(GameObject killer)
    {
        gpUiManager.ShowLevelFailDialogue();
    }
}
