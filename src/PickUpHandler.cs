using UnityEngine;

/// <summary>
/// Trigger at the spot where the hero picks a person up: tells the game when the hero reaches it.
/// </summary>
public class PickUpHandler : MonoBehaviour
{
    public delegate void PickingPosition();
    public static event PickingPosition OnPickingPosition;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && OnPickingPosition != null)
            OnPickingPosition();
    }
}
