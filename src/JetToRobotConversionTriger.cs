/*
 * While the vehicle stays inside a "conversion"-tagged trigger on levels 1, 4, 6, 7 or 9, it slows
 * the FlightSystem to 5 and shows the ground-car button. On leaving the trigger, it restores a
 * speed of 20 and hides the button again.
 */
using UnityEngine;

public class JetToRobotConversionTriger : MonoBehaviour 
{
    public FlightSystem FlightSystemhandler;
   public GameObject groundcarbutton;
    private void OnTriggerStay(Collider other)
    {
        if (GameConstants.currentLevel == 1 || GameConstants.currentLevel == 4 || GameConstants.currentLevel == 6 || GameConstants.currentLevel == 7 || GameConstants.currentLevel == 9)
        {
            if (other.gameObject.tag == "conversion")
            {
                // This runs on every physics step inside the zone, so the speed is set again each
                // step; the button is activated only if it is not already active.
                FlightSystemhandler.Speed = 5;
                if (groundcarbutton.activeInHierarchy == false)
                {
                    groundcarbutton.SetActive(true);
                }
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (GameConstants.currentLevel == 1 || GameConstants.currentLevel == 4 || GameConstants.currentLevel == 6 || GameConstants.currentLevel == 7 || GameConstants.currentLevel == 9)
        {
            if (other.gameObject.tag == "conversion")
            {
                FlightSystemhandler.Speed = 20;
                groundcarbutton.SetActive(false);
            }
        }
    }
}
