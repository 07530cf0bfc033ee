/*
 * Handles a rocket launcher click. It raises SetRocketButton(false) to disable the button, raises
 * SetRocketButton(true) again 10 s later, and spawns the rocket prefab at the spawn point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LauncherMechanics_Handler : MonoBehaviour
{
    public GameObject rocketSpawn_Point;
    public GameObject rocket;
    public delegate void SetRocketFireButton(bool check);
    public static event SetRocketFireButton SetRocketButton;

    public void rocketLauncher_Clicked()
    {
        if (SetRocketButton != null)
        {
            SetRocketButton(false);
        }
        StartCoroutine(activeRocketButton());
        StartCoroutine(delayedRocketFire());

    }

    IEnumerator activeRocketButton()
    {
        yield return new WaitForSeconds(10f);
        if (SetRocketButton != null)
        {
            SetRocketButton(true);
        }
    }
    IEnumerator delayedRocketFire()
    {
        SoundManager.instance.SetRocketFiredSound(true);
        yield return new WaitForSeconds(0f);
        // Uses the prefab's own rotation, not the spawn point's.
        Instantiate(rocket, rocketSpawn_Point.transform.position, rocket.transform.rotation);
    }
}
