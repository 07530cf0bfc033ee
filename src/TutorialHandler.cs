using UnityEngine;

/// <summary>
/// Shows the tutorial's tips one after another; the joystick is let go while a tip shows, and the
/// level ends after the last one.
/// </summary>
public class TutorialHandler : MonoBehaviour
{
    public GameObject[] tips;
    int currentTip = -1;

    public delegate void TutorialEnded();
    public static event TutorialEnded LevelCompleteHandler;

    public delegate void JoyStickManager();
    public static event JoyStickManager DisableJoyStick;

    void OnEnable()
    {
        NextClicked();
    }

    public void NextClicked()
    {
        if (currentTip >= 0)
            tips[currentTip].SetActive(false);
        currentTip++;
        if (currentTip < tips.Length)
        {
            tips[currentTip].SetActive(true);
            if (DisableJoyStick != null)
                DisableJoyStick();
        }
        else if (LevelCompleteHandler != null)
            LevelCompleteHandler();
    }
}
