using UnityEngine;

/// <summary>
/// Shows or hides the aircraft on the carrier.
/// </summary>
public class AirCraftCarrierHandler : MonoBehaviour
{
    public GameObject airCraft;

    public void EnableAirCraft(bool status)
    {
        airCraft.SetActive(status);
    }
}
