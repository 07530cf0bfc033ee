using UnityEngine;

/// <summary>
/// The pause dialogue: resume gives the controls back at normal speed, restart replays the level.
/// </summary>
public class PauseHandler : MonoBehaviour
{
    public delegate void GameControlsShown(GameObject dialogueReference);
    public static event GameControlsShown ShowGameControls;

    public delegate void RestartButtonPressed();
    public static event RestartButtonPressed OnRestartPressed;

    public void ResumeClicked()
    {
        Time.timeScale = 1f;
        if (ShowGameControls != null)
            ShowGameControls(gameObject);
    }

    public void RestartClicked()
    {
        GameConstants.PlayLevel = true;
        Time.timeScale = 1f;
        if (OnRestartPressed != null)
            OnRestartPressed();
    }
}
