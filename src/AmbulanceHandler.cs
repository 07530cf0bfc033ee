using UnityEngine;

/// <summary>
/// Shows its level's objective as soon as the level turns it on.
/// </summary>
public class AmbulanceHandler : MonoBehaviour
{
    public delegate void ShowObjective();
    public static event ShowObjective ShowLevelObjective;

    void OnEnable()
    {
        if (ShowLevelObjective != null)
        {
            ShowLevelObjective();
        }
    }
}
