using UnityEngine;

/// <summary>
/// Hands the game its picking position, then shows the level's objective, as soon as the level
/// turns it on.
/// </summary>
public class TriosLevelHandler : MonoBehaviour
{
    public Transform pickingPosition;

    public delegate void ShowObjective();
    public static event ShowObjective ShowLevelObjective;

    public delegate void PickUpPosition(Transform pickingPosition);
    public static event PickUpPosition SetPickUpPosition;

    void OnEnable()
    {
        if (SetPickUpPosition != null)
        {
            SetPickUpPosition(pickingPosition);
        }
        if (ShowLevelObjective != null)
        {
            ShowLevelObjective();
        }
    }
}
