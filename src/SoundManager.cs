/*
 * Plays and stops the game's music and effect sounds through AudioSource fields assigned in the
 * Inspector. Other scripts reach it through the static instance, which Awake sets. Methods that
 * take a bool pass it to PlayOrStop, so one call can start or stop its source, while the methods
 * without a bool only play. The rocket sound goes through a flag, so it plays once until another
 * script clears that flag.
 */
using UnityEngine;

/// <summary>
/// Plays the game's music and sound effects; other scripts reach it through instance.
/// </summary>
public class SoundManager : MonoBehaviour
{
    #region data members
    /// <summary>
    /// Each Awake overwrites this, so if two SoundManagers wake, every caller reaches the one that
    /// woke last.
    /// </summary>
    public static SoundManager instance;

    public AudioSource gpMusic;
    public AudioSource selectionScreenMusic;
    public AudioSource sparkSound;
    public AudioSource robotOffSound;
    public AudioSource warningBeepSound;
    public AudioSource levelCompleteSound;
    public AudioSource coinSound;
    public AudioSource robotDeathSound;
    public AudioSource levelFailSound;
    public AudioSource stampSound;
    public AudioSource buttonClickSound;
    public AudioSource rocketFiredSound;

    /// <summary>
    /// Set once the rocket sound has played; the rocket button clears it when it is usable again.
    /// </summary>
    public bool playRocketSoundOnce;
    public bool levelCompleted;
    public bool playerDied;
    #endregion

    #region UnityMethods
    void Awake()
    {
        instance = this;
    }
    #endregion

    #region Public Methods
    public void SetGp(bool check)
    {
        PlayOrStop(gpMusic, check);
    }

    public void SetSelectionScreenMusic(bool check)
    {
        PlayOrStop(selectionScreenMusic, check);
    }

    public void PlaySparkSound(bool check)
    {
        PlayOrStop(sparkSound, check);
    }

    public void PlayRobotOffSound(bool check)
    {
        PlayOrStop(robotOffSound, check);
    }

    public void PlayWarningBeepSound(bool check)
    {
        PlayOrStop(warningBeepSound, check);
    }

    public void PlayLevelCompleteSound()
    {
        levelCompleteSound.Play();
    }

    public void PlaycoinSound()
    {
        coinSound.Play();
    }

    public void PlayRobotDeathSound()
    {
        robotDeathSound.Play();
    }

    public void PlayLevelFailSound()
    {
        levelFailSound.Play();
    }

    public void PlayStampSound()
    {
        stampSound.Play();
    }

    public void PlayButtonClickSound()
    {
        buttonClickSound.Play();
    }

    public void SetRocketFiredSound(bool check)
    {
        // The sound plays only for a true check while the flag is clear. A false check leaves both
        // the flag and a playing sound as they are, so calls of true, true, false, true play the
        // sound once.
        if (check && !playRocketSoundOnce)
        {
            playRocketSoundOnce = true;
            rocketFiredSound.Play();
        }
    }
    #endregion

    #region Private Methods
    void PlayOrStop(AudioSource source, bool check)
    {
        // True plays the source from its start and false stops it. A source left unassigned makes
        // either call throw.
        if (check)
            source.Play();
        else
            source.Stop();
    }
    #endregion
}
