using UnityEngine;

/// <summary>
/// Trigger at the level's final spot: tells the game when the hero reaches it.
/// </summary>
public class FinalSpotHandler : MonoBehaviour
{
    public delegate void FinalSpotReached();
    public static event FinalSpotReached LevelCompleteHandler;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && LevelCompleteHandler != null)
            LevelCompleteHandler();
    }
}
