/*
 * Handles the buttons of the end-of-level dialogues. Each one restores Time.timeScale to 1, which
 * undoes the near-zero pause scale. It then sets GameConstants routing flags and raises
 * OnNextPressed or OnRestartPressed for scene-loading subscribers.
 */
using UnityEngine;

public class LevelEndHandler : MonoBehaviour
{
    public delegate void NextButtonPressed();
    public static event NextButtonPressed OnNextPressed;

    public delegate void RestartButtonPressed();
    public static event RestartButtonPressed OnRestartPressed;

    void OnEnable()
    {
    }

    public void NextClicked()
    {
                GameConstants.TakeToSs = true;
        GameConstants.PlayLevel = true; 
        SoundManager.instance.PlayButtonClickSound();
        Time.timeScale = 1f;
        


        // The level number advances except on the last level, where Next replays the same number.
        if (GameConstants.currentLevel != GameConstants.TotalLevels)
        {
            GameConstants.currentLevel++;
        }
        
        // A watch-video level replaces the flags set above, sending the player to the main menu
        // instead of the next level.
        if (GameConstants.isWatchVideoLevel)
        {
            GameConstants.isWatchVideoLevel = false;
            GameConstants.takeToMm = true;
            GameConstants.PlayLevel = false;
            GameConstants.TakeToSs = false;
        }

        if (OnNextPressed != null)
            OnNextPressed();
    }
    /// <summary>
    /// Home raises the same event as Restart and differs only by leaving PlayLevel unchanged.
    /// </summary>
    public void HomeClicked()
    {
        Time.timeScale = 1f;
        SoundManager.instance.PlayButtonClickSound();


        if (OnRestartPressed != null)
            OnRestartPressed();
    }
    public void RestartClicked()
    {
        GameConstants.PlayLevel = true;
        Time.timeScale = 1f;
        SoundManager.instance.PlayButtonClickSound();


        if (OnRestartPressed != null)
            OnRestartPressed();
    }

    public void WatchVideoClicked()
    {
        
    }

    /// <summary>
    /// Uses the same unlock rule as level completion, then continues as Next. For example, with
    /// currentLevel 5, 5 unlocked and 20 total, the record becomes 6 and currentLevel then becomes
    /// 6.
    /// </summary>
    public void VideoCompleted()
    {
        GameConstants.unlockNextLevel = false;
        if (PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0) == GameConstants.currentLevel)
        {
            if (PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0) < GameConstants.TotalLevels)
            {
                PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, GameConstants.currentLevel + 1); // Take Level To Next Level = On Level Complete 
            }
        }

        NextClicked();
    }
 
}
