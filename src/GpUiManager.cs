/*
 * Drives the gameplay HUD and turns UI button presses into static events that gameplay scripts can
 * subscribe to. While the game is not paused, Update drains the level timer bar and moves the
 * stamina bar: it fills when not flying and drains while flying. Health arrives as a 0 to 1 value
 * through UpdateHealthBar, which turns warnings on or off or ends the run. Level completion and
 * failure are one-shot: both are guarded by the shared GameConstants.levelFailed and levelComplete
 * flags, which OnEnable resets. Each one saves progress or counts the failure, logs analytics and
 * staggers its dialogue, coins, sounds and ad with coroutines.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using GameAnalyticsSDK;

public class GpUiManager : MonoBehaviour
{

    #region data members
    /// <summary>
    /// Set only by SetLevelType and never cleared in this class, so a second call adds a type
    /// rather than replacing one.
    /// </summary>
    bool isShootingLevel;
    bool isRescueLevel;
    bool isDualLevel;
    /// <summary>
    /// These events are static, so they are shared by every instance and keep their subscribers
    /// until those are removed. Each raise below checks for null because an event with no
    /// subscribers is null.
    /// </summary>
    public static event FlyPressed OnFlyPressed;
    public static event RobotDied OnRobotDied;
    public static event FirePressed OnFirePressed;
    public static event EquipWeaponPressed OnEquipWeaponPressed;
    public static event RocketFirePressed OnRocketFirePressed;
    public static event PickUpPressed OnPickUpPressed;
    public static event JoyStickManager DisableJoyStick;
    public static event StopFlying StopRobotFlying;
    public static event LowHealthWarning ShowWarning;
    public static event HealthMaintained CancelWarning;
    /// <summary>
    /// Cleared by HasPickedUp, which also turns the first three common controls back on.
    /// </summary>
    bool inPickingPosition;

    public Button rocketLauncherButton;


    public GameObject[] commonControls;
    public GameObject[] shootingControls;
    public GameObject[] rescueControls;
    public GameObject map;
    public Image healthBarFiller;
    public Image timerFiller;
    public Image staminaFiller;
    public Text criminalCount;
    public GameObject objectiveDialogue;
    public GameObject levelCompleteDialogue;
    public GameObject pauseDialogue;
    public GameObject jetmap;
    public GameObject levelFailDialogue;
    public GameObject realLoading;
    public GameObject dummyLoading;
    public GameObject tutorialEndDialogue;
    public GameObject watchVideoToUnlock;
    public RectTransform joyStickPosition;
    public RectTransform joystickBase;


    /// <summary>
    /// Starts true, so the timer and stamina bars stay still until ShowControls or
    /// SetGamePaused(false) runs.
    /// </summary>
    bool isGamePaused = true;
    bool isFlying;
    public GameObject coinField;
    public GameObject coinField2;

    public Text coinText;
    public Text coinText2;


    /// <summary>
    /// The fraction of the timer bar removed per second of scaled time. For example, 0.005 empties
    /// a full bar in 200 s, or in 400 s once OnEnable has halved it.
    /// </summary>
    public float timeDecreaseAmount;
    /// <summary>
    /// The stamina rates are fractions of the bar per second and apply only while unpaused.
    /// </summary>
    public float staminaIncreaseAmount;
    public float staminaDecreaseAmount;
    

    bool once;

    public GameObject GlowImage;

    public GameObject doubleHealthButton;
    public GameObject doubleTimeButton;

    public GameObject[] reasonsOfLevelFail;

    /// <summary>
    /// Copied once in OnEnable; the unlock, analytics and timer checks all read this copy rather
    /// than GameConstants.currentLevel.
    /// </summary>
    int levelNumber;

    public GameObject jetCanvas;
    public GameObject robotCanvas;
    public GameObject rccCanvas;
    public GameObject submarineCanvas;

   

    #endregion

    #region Delegate Declarations
    public delegate void FlyPressed();
    public delegate void RobotDied();
    public delegate void FirePressed(bool check);
    public delegate void EquipWeaponPressed();
    public delegate void RocketFirePressed();
    public delegate void PickUpPressed();
    public delegate void JoyStickManager();
    public delegate void StopFlying();
    public delegate void LowHealthWarning();
    public delegate void HealthMaintained();

    public static event SwitchToRobotMode OnSwitchToRobotMode;
    public static event SwitchToTorvonoRobotMode OnSwitchToTorvonoRobotMode;
    public static event SwitchTojetMode OnSwitchTojetMode;
    public static event SwitchToZeejetMode OnSwitchToZeejetMode;
    public static event FlyingCarMode OnFlyingCarMode;
    public static event GroundCarMode OnGroundCarMode;
    public static event JetBoost OnBoost;
    public static event JetBoostDeactive OnBoostDeactive;
    public delegate void SwitchToRobotMode();
    public delegate void SwitchToTorvonoRobotMode();
    public delegate void SwitchToZeejetMode();
    public delegate void SwitchTojetMode();

    public delegate void FlyingCarMode();
    public delegate void GroundCarMode();
    public delegate void JetBoost();
    public delegate void JetBoostDeactive();
    #endregion

    #region UnityMethods
    void OnEnable()
    {
        // The halvings stack. Level 14 or later with the double-time purchase gives a quarter of
        // the inspector rate, so 0.01 becomes 0.0025.
        levelNumber = GameConstants.currentLevel;

        if (levelNumber >= 14)
            timeDecreaseAmount /= 2;

        if (PlayerPrefs.GetInt(MyPlayerPrefs.doubleTime, 0) == 1)
        {
            timeDecreaseAmount /= 2;
        }

        if (PlayerPrefs.GetInt(MyPlayerPrefs.doubleStamina, 0) == 1)
        {
            staminaDecreaseAmount /= 2;
        }
        // Both flags must be cleared here, or the guards in ShowLevelCompleteDialogue and
        // ShowLevelFailDialogue would ignore the new level.
        GameConstants.levelFailed = false;
        GameConstants.levelComplete = false;

    }
    IEnumerator ShowRealLoading()
    {
        realLoading.SetActive(true);
        yield return new WaitForSeconds(7f);
        realLoading.SetActive(false);
    }

    void Update()
    {
        // Levels above GameConstants.TotalLevels get no time limit, but stamina below still runs
        // for them.
        if (!isGamePaused)
        {
            if(levelNumber <= GameConstants.TotalLevels)
            {
            timerFiller.fillAmount -= timeDecreaseAmount * Time.deltaTime;
            if (timerFiller.fillAmount <= 0)
            {
                timerFiller.fillAmount = 0;
                // Pausing before raising the failure stops the next frame from entering this
                // branch again while the fail sequence plays.
                isGamePaused = true;
                    //Time Limit
                GameConstants.reasonOfFailure = 0;
                ShowLevelFailDialogue();
            }
            }

        }

        if(!isFlying && !isGamePaused)
        {
            // Snaps a nearly full bar to exactly 1 instead of adding another small step;
            // Image.fillAmount is clamped to the 0 to 1 range in any case.
            if (staminaFiller.fillAmount >= 0.99f)
                staminaFiller.fillAmount = 1;
            else
            staminaFiller.fillAmount += staminaIncreaseAmount * Time.deltaTime;
        }

        if (isFlying && !isGamePaused)
        {
            // Running out of stamina ends flying here. It clears isFlying so regeneration resumes
            // next frame, and it raises StopRobotFlying so subscribers can land the robot.
            staminaFiller.fillAmount -= staminaDecreaseAmount * Time.deltaTime;
            if(staminaFiller.fillAmount <= 0)
            {
                staminaFiller.fillAmount = 0;
                isFlying = false;
                if (StopRobotFlying != null)
                    StopRobotFlying();
            }
        }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Passing false disables the rocket button; if it was interactable, a child overlay image is
    /// shown at fill 0 and the fillNow countdown starts. Any other call, including a second false
    /// while already disabled, hides the overlay and stops fillNow. The interactable flag is read
    /// before it is overwritten below, and this order decides the branch. Passing true also resets
    /// SoundManager's one-shot rocket sound flag. The bool parameter matches
    /// LauncherMechanics_Handler.SetRocketButton, which sends false when firing and true 10 s
    /// later.
    /// </summary>
    public void setRocketLauncherButton(bool check)
    {

        if (rocketLauncherButton.interactable && !check)
        {
            StartCoroutine("fillNow");
            rocketLauncherButton.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            rocketLauncherButton.gameObject.transform.GetChild(0).GetComponent<Image>().fillAmount = 0f;
        }
        else
        {
            rocketLauncherButton.gameObject.transform.GetChild(0).gameObject.SetActive(false);
            StopCoroutine("fillNow");
        }

        rocketLauncherButton.interactable = check;
          if (check)
            {
            SoundManager.instance.playRocketSoundOnce = false;
            }
    }

    public void flyButtonPressed()
    {
        if (OnFlyPressed != null)
            OnFlyPressed();
    }

    public void fireButtonPressed(bool check)
    {
        if (OnFirePressed != null)
            OnFirePressed(check);
    }

    public void equipWeaponButtonPressed()
    {
        if (OnEquipWeaponPressed != null)
            OnEquipWeaponPressed();
    }

    public void rocketFireButtonPressed()
    {
        if (OnRocketFirePressed != null)
            OnRocketFirePressed();
    }

    public void pickUpButtonPressed()
    {
        if (OnPickUpPressed != null)
            OnPickUpPressed();
    }

    /// <summary>
    /// Maps 1 to shooting, 2 to rescue and 3 to dual; any other value changes nothing.
    /// </summary>
    public void SetLevelType(int type)
    {
        if (type == 1)
        {
            isShootingLevel = true;
        }
        else if (type == 2)
        {
            isRescueLevel = true;
        }
        else if (type == 3)
        {
            isDualLevel = true;
        }
    }

    /// <summary>
    /// The dialogue passed in is hidden and gameplay resumes, which lets Update start moving the
    /// timer and stamina bars.
    /// </summary>
    public void ShowControls(GameObject dialogueReference)
    {
        SoundManager.instance.SetGp(true);
        dialogueReference.SetActive(false);
        isGamePaused = false;
    }

    public void HideControls()
    {
        isGamePaused = true;
        SoundManager.instance.SetGp(false);
    }

    public void ShowObjectiveDialogue(string objectiveText)
    {
        objectiveDialogue.SetActive(true);
        objectiveDialogue.GetComponent<ObjectiveDialogueHandler>().SetObjectiveText(objectiveText);
    }

    public void ManagePickUp()
    {
    }

    public void SwitchRobotModePressed()
    {
        if (OnSwitchToRobotMode != null)
        {
            OnSwitchToRobotMode();
        }
    }
    public void SwitchTorvonoRobotModePressed()
    {
        if (OnSwitchToTorvonoRobotMode != null)
        {
            OnSwitchToTorvonoRobotMode();
        }
    }
    public void SwitchTorvonoJetModePressed()
    {
        if (OnSwitchToZeejetMode != null)
        {
            OnSwitchToZeejetMode();
        }
    }
    public void SwitchJetModePressed()
    {
        if (OnSwitchTojetMode != null)
        {
            OnSwitchTojetMode();
        }
    }
    public void FlyingCarPressed()
    {
        if (OnFlyingCarMode != null)
        {
            OnFlyingCarMode();
        }
    }
    public void GroundCarActivePressed()
    {
        if (OnGroundCarMode != null)
        {
            OnGroundCarMode();
        }
    }

    public void JetBoostPressed()
    {
        if (OnBoost != null)
        {
            OnBoost();
        }
    }
    public void JetBoostDactive()
    {
        if (OnBoostDeactive != null)
        {
            OnBoostDeactive();
        }
    }

    /// <summary>
    /// Needs commonControls to hold at least three entries.
    /// </summary>
    public void HasPickedUp()
    {
        inPickingPosition = false;
        commonControls[0].SetActive(true);
        commonControls[1].SetActive(true);
        commonControls[2].SetActive(true);
    }

    public void ShowLevelCompleteDialogue()
    {
        // Together with the same guard in ShowLevelFailDialogue, this makes completion and failure
        // mutually exclusive, and each runs once per level.
        if (!GameConstants.levelFailed && !GameConstants.levelComplete)
        {
            SoundManager.instance.PlayWarningBeepSound(false);
            GameConstants.isShowingWarning = false;
            // Level Completed...............................
            GameConstants.levelComplete = true;
            // Progress advances only when this is the furthest unlocked level, and the record
            // stops at TotalLevels. For example, with 3 unlocked, levelNumber 3 and 20 total, the
            // record becomes 4; replaying level 2 leaves it at 3.
            if (PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0) == levelNumber)
            {
                if (PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked, 0) < GameConstants.TotalLevels)
                {
                    PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, levelNumber + 1); // Take Level To Next Level = On Level Complete 
                }
            }
            // Every completion adds a flat 150 coins, including replays of levels already
            // unlocked.
            PlayerPrefs.SetInt(MyPlayerPrefs.coins, PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0) + 150);
            coinText.text = PlayerPrefs.GetInt(MyPlayerPrefs.coins, 0).ToString();
            SoundManager.instance.levelCompleted = true;
            HideControls();
            ManagePickUp();
            SoundManager.instance.PlayLevelCompleteSound();
            levelCompleteDialogue.SetActive(true);
            jetmap.SetActive(false);

            //analytics______________________________
            string currentLevel = (levelNumber + 1).ToString();
            ConsoliGSSUtills.logScreen(ConsoliAds.Instance.productName + " => Level " + currentLevel + " Completed.");
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "level", "" + currentLevel, PlayerPrefs.GetInt(MyPlayerPrefs.coins));



            // The coin field appears after 2 s and its sound plays at about 2.3 s; ad 2 is
            // requested at the same 2 s mark.
            StartCoroutine(ShowCoins(true));
            StartCoroutine(CallAd(2));
        }
    }

    /// <summary>
    /// Shows the first coin field when val is true and the second when it is false.
    /// </summary>
    IEnumerator ShowCoins(bool val)
    {
        yield return new WaitForSeconds(2f);
        if (val)
        {
            coinField.SetActive(true);
        }
        else
        {
            coinField2.SetActive(true);
        }
        yield return new WaitForSeconds(0.3f);
        SoundManager.instance.PlaycoinSound();
    }
    IEnumerator CallAd(int adNumber)
    {
        yield return new WaitForSeconds(2f);
        ConsoliGSSUtills.showAd(adNumber);

    }

    public void UpdateEnemyBar(string enemiesKilledSoFar)
    {
        criminalCount.text = enemiesKilledSoFar;
    }

    /// <summary>
    /// Expects health scaled from 0 to 1; HeroControllerExtension raises its NormalizedHealthLeft
    /// event with a value in that range. Death requires the game to be unpaused, so a zero that
    /// arrives after pausing falls into the warning branch. For example, 0.15 turns the warning on,
    /// 0.5 cancels it, and 0 during play sets failure reason 1 and calls HealthLost.
    /// </summary>
    public void UpdateHealthBar(float healthLeft)
    {
        if (healthLeft <= 0 && !isGamePaused)
        {
            healthLeft = 0;
            SoundManager.instance.PlayRobotDeathSound();
            GameConstants.reasonOfFailure = 1;
            HealthLost();
        }
        else if (healthLeft <= 0.2f)
        {
            //show warning sign and sound 
            GlowImage.SetActive(true);
            if (ShowWarning != null)
                ShowWarning();
        }
        else if (healthLeft > 0.2f)
        {
            //cancel warning sign and sound
            GlowImage.SetActive(false);
            if (CancelWarning != null)
                CancelWarning();
        }
        healthBarFiller.fillAmount = healthLeft;
    }

    public void ShowLoading()
    {
        SoundManager.instance.SetGp(false);
        dummyLoading.SetActive(true);
    }

    /// <summary>
    /// Opens no dialogue itself; it stops the warning, pauses the HUD and only raises OnRobotDied.
    /// </summary>
    void HealthLost()
    {
        SoundManager.instance.PlayWarningBeepSound(false);
        GameConstants.isShowingWarning = false;
        SoundManager.instance.playerDied = true;
        HideControls();
        ManagePickUp();
        if (OnRobotDied != null)
            OnRobotDied();
    }

    /// <summary>
    /// Used for the timer running out (reason 0) and callable from outside.
    /// GameConstants.reasonOfFailure must be set before the call, because ShowReason reads it 2 s
    /// later.
    /// </summary>
    public void ShowLevelFailDialogue()
    {
        if (!GameConstants.levelFailed && !GameConstants.levelComplete)
        {
            SoundManager.instance.PlayWarningBeepSound(false);
            GameConstants.isShowingWarning = false;
            GameConstants.levelFailed = true;
            SoundManager.instance.playerDied = true;
            SoundManager.instance.levelCompleted = true;
            HideControls();
            ManagePickUp();
            SoundManager.instance.PlayLevelFailSound();

            //analytics______________________________
            if(levelNumber <= GameConstants.TotalLevels)
            {
                string currentLevel = (levelNumber + 1).ToString();
                ConsoliGSSUtills.logScreen(ConsoliAds.Instance.productName + " => Level " + currentLevel + " Failed.");
                GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, "level", "" + currentLevel, PlayerPrefs.GetInt(MyPlayerPrefs.coins));
            }
            else
            {
                string currentLevel = (levelNumber + 1).ToString();
                ConsoliGSSUtills.logScreen(ConsoliAds.Instance.productName + " Robots War Level Failed. ");
                GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, "level", "" + currentLevel, PlayerPrefs.GetInt(MyPlayerPrefs.coins));
            }

            GameConstants.levelFailCount += 1;

            // The fail dialogue appears at 1 s, the reason at 2 s with its stamp sound at about
            // 2.3 s, and ad 2 is requested at 2 s.
            StartCoroutine(LevelfailDialogeActive());
            StartCoroutine(ShowReason());
            StartCoroutine(CallAd(2));
        }

    }

    IEnumerator LevelfailDialogeActive()
    {
        yield return new WaitForSeconds(1f);
        levelFailDialogue.SetActive(true);
        jetmap.SetActive(false);
    }
    // Level Fail Reasons
    IEnumerator ShowReason()
    {
        yield return new WaitForSeconds(1.5f);
        yield return new WaitForSeconds(0.5f);

        // Uses the reason code as an index, so reasonsOfLevelFail needs an entry for each code (0
        // for time, 1 for health).
        reasonsOfLevelFail[GameConstants.reasonOfFailure].SetActive(true);
        yield return new WaitForSeconds(0.3f);
        SoundManager.instance.PlayStampSound();
    }

    private void ShowInApp()
    {
        if (GameConstants.reasonOfFailure == 0)
        {
            if (PlayerPrefs.GetInt(MyPlayerPrefs.doubleTime, 0) == 0)
            {
                doubleTimeButton.SetActive(true);
            }
        }
        else
        {
            if (PlayerPrefs.GetInt(MyPlayerPrefs.doubleHealth, 0) == 0)
            {
                doubleHealthButton.SetActive(true);
            }
        }
    }

    public void SetGamePaused(bool check)
    {
        isGamePaused = check;
    }

    /// <summary>
    /// While this is true, Update drains stamina instead of refilling it.
    /// </summary>
    public void SetFlying(bool check)
    {
        isFlying = check;
    }

    public void ShowPauseDialogue()
    {
        SoundManager.instance.PlayWarningBeepSound(false);
        jetmap.SetActive(false);
        GameConstants.isShowingWarning = false;
        // A near-zero scale nearly freezes scaled-time movement and WaitForSeconds timers. The
        // LevelEndHandler buttons set it back to 1.
        Time.timeScale = 0.00001f;
        isGamePaused = true;
        pauseDialogue.SetActive(true);
        ConsoliGSSUtills.showAd(3);
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Waits 1 s, then starts the startFilling loop with 0.1 per step; any loop already running is
    /// stopped first if the overlay is already partly filled.
    /// </summary>
    IEnumerator fillNow()
    {
        yield return new WaitForSeconds(1f);

        if (rocketLauncherButton.gameObject.transform.GetChild(0).GetComponent<Image>().fillAmount > 0)
        {
            StopCoroutine("startFilling");
        }
        StartCoroutine("startFilling", 0.1f);
    }

    /// <summary>
    /// Each pass waits 1 s and adds val while the button stays disabled, then restarts itself by
    /// name. From 0, ten steps of 0.1 reach the clamped value 1 about 11 s after the press, and the
    /// overlay is then hidden. Re-enabling the button ends the loop at its next pass.
    /// </summary>
    IEnumerator startFilling(float val)
    {
        yield return new WaitForSeconds(1f);
        if (!rocketLauncherButton.interactable)
        {
            float value = rocketLauncherButton.gameObject.transform.GetChild(0).GetComponent<Image>().fillAmount;
            if (value == 1)
            {
                rocketLauncherButton.gameObject.transform.GetChild(0).GetComponent<Image>().fillAmount = 1f;
                rocketLauncherButton.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                StopCoroutine("startFilling");
            }
            else
            {
                rocketLauncherButton.gameObject.transform.GetChild(0).GetComponent<Image>().fillAmount += val;
                StartCoroutine("startFilling", 0.1f);
            }
        }
        else
        {
            StopCoroutine("startFilling");
        }
    }

    /// <summary>
    /// These pairs only switch each vehicle's control canvas on or off; nothing here switches one
    /// off when another is switched on.
    /// </summary>
    public void JetControlsHide()
    {
        jetCanvas.SetActive(false);
    }
    public void JetControlsActive()
    {
        jetCanvas.SetActive(true);
    }

    public void SubmarineControlsActive()
    {
        submarineCanvas.SetActive(true);
    }
    public void SubmarineControlsHide()
    {
        submarineCanvas.SetActive(false);
    }


    public void RobotControlsHide()
    {
        robotCanvas.SetActive(false);
    }
    public void RobotControlsActive()
    {
        robotCanvas.SetActive(true);
    }

    public void RccControlsActive()
    {
        rccCanvas.SetActive(true);
    }
    public void RccControlsHide()
    {
        rccCanvas.SetActive(false);
    }

    #endregion

}
