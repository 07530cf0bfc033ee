using UnityEngine;

/// <summary>
/// Trigger at the spot where the hero drops the person: tells the game when the hero reaches it.
/// </summary>
public class DropPerson : MonoBehaviour
{
    public delegate void DropingPosition();
    public static event DropingPosition OnDropingPosition;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && OnDropingPosition != null)
            OnDropingPosition();
    }
}
