/*
 * Caches the Indicator and PlayerController in Awake, so other scripts can read them from Start
 * onward. In Start it adds each cockpit camera from the Indicator to the scene's FlightView.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerController))]
[RequireComponent(typeof(Indicator))]
[RequireComponent(typeof(RadarSystem))]
[RequireComponent(typeof(PlayerDead))]
public class PlayerManager : MonoBehaviour
{
	[HideInInspector]
    public PlayerController PlayerControl;
	[HideInInspector]
	public Indicator Indicate;
	
    void Awake()
    {
	
		Indicate = GetComponent<Indicator>();
        PlayerControl = GetComponent<PlayerController>();
    }

    void Start()
    {
      
        FlightView View = (FlightView)FindObjectOfType(typeof(FlightView));
        // Null entries in CockpitCamera are skipped, so they never reach AddCamera.
        if (Indicate.CockpitCamera.Length > 0)
        {
            for (int i = 0; i < Indicate.CockpitCamera.Length; i++)
            {
                if (Indicate.CockpitCamera[i] != null)
                    View.AddCamera(Indicate.CockpitCamera[i].gameObject);
            }
        }
    }
}
