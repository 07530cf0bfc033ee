/*
 * Turns a form's shooting buttons on or off as a group. The three public methods differ only in
 * the array they hand to SetControls.
 */
using UnityEngine;

/// <summary>
/// Shows or hides the shooting buttons of each form.
/// </summary>
public class FighterUIHandler : MonoBehaviour
{
    public GameObject[] jetShootingControls;
    public GameObject[] bikeShootingControls;
    public GameObject[] robotShootingControls;

    public void EnableShootingControslJet(bool status)
    {
        SetControls(jetShootingControls, status);
    }

    public void EnableShootingControslBike(bool status)
    {
        SetControls(bikeShootingControls, status);
    }

    public void EnableShootingControslRobot(bool status)
    {
        SetControls(robotShootingControls, status);
    }

    void SetControls(GameObject[] controls, bool status)
    {
        // Every object in the array gets the same status; a null array throws.
        foreach (GameObject control in controls)
        {
            control.SetActive(status);
        }
    }
}
