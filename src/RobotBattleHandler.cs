using UnityEngine;

/// <summary>
/// Hands the game the number of robots to beat, then shows the level's objective, as soon as the
/// level turns it on.
/// </summary>
public class RobotBattleHandler : MonoBehaviour
{
    public int enemiesToKill;

    public delegate void ShowObjective();
    public static event ShowObjective ShowLevelObjective;

    public delegate void EnemiesToKill(int enemyCount);
    public static event EnemiesToKill SetEnemiesToKill;

    void OnEnable()
    {
        if (SetEnemiesToKill != null)
        {
            SetEnemiesToKill(enemiesToKill);
        }
        if (ShowLevelObjective != null)
        {
            ShowLevelObjective();
        }
    }
}
