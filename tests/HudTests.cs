/*
 * Checks the game-play HUD and the level end: the countdown timer and how purchases and levels
 * change its rate, flying stamina, the health bar with its low-health warning, death, the win and
 * loss handlers with their rewards, unlocks, reports and dialogues, the end buttons and the pause
 * dialogue. Each test starts from Play's reset state, lets the scene run for set spans and then
 * reads GpUiManager fields, static GameConstants flags or PlayerPrefs.
 */
using UnityEngine;
using Xunit;
using static Play;

public class HudTests
{
    /// <summary>
    /// Found again on every use, so after Start loads a fresh scene it points at the new manager.
    /// </summary>
    static GpUiManager Ui => Find<GpUiManager>();

    [Fact]
    public void Timer_DrainsWhileUnpausedAndRunningOutFailsTheLevelForTime()
    {
        Start(5);
        // Two seconds on level 5 drain 0.01, i.e. 0.005 of the bar per second.
        Wait(2);
        Assert.Equal(0.99f, Ui.timerFiller.fillAmount, 3);
        // At 0.005 per second, 0.004 runs out within the one-second wait.
        Ui.timerFiller.fillAmount = 0.004f;
        Wait(1);
        Assert.Equal(0f, Ui.timerFiller.fillAmount);
        Assert.True(GameConstants.levelFailed);
        // Reason 0 is running out of time; the fail dialogue follows a second later, and
        // reasonsOfLevelFail0, matching that reason, a second after that.
        Assert.Equal(0, GameConstants.reasonOfFailure);
        Wait(1);
        Assert.True(Shown("levelFailDialogue"));
        Wait(1);
        Assert.True(Shown("reasonsOfLevelFail0"));
    }

    [Fact]
    public void Timer_IsHalvedFromLevel14AndByDoubleTimeAndStopsPastTheStory()
    {
        // Each case is level, purchased key and the fill left after 2 s: 0.995 is half of level
        // 5's rate (0.0025 per second), reached either from level 14 on or with doubleTime; both
        // together give 0.9975 (0.00125 per second), and level 16 keeps the bar full.
        foreach (var (level, bought, left) in new[] { (14, "none", 0.995f), (13, MyPlayerPrefs.doubleTime, 0.995f), (14, MyPlayerPrefs.doubleTime, 0.9975f), (16, "none", 1f) })
        {
            Start(level, bought);
            Wait(2);
            Assert.Equal(left, Ui.timerFiller.fillAmount, 4);
        }
    }

    [Fact]
    public void Flight_TogglesWithParticlesDrainsStaminaAndLandsWithDustWhenEmpty()
    {
        Start(5);
        var hero = Find<HeroCtrl>();
        Ui.flyButtonPressed();
        // PlayerState is true while flying, and the fly particles follow it.
        Assert.True(hero.PlayerState());
        Assert.True(Shown("flyParticles0"));
        Wait(2);
        // Flying uses 0.1 of stamina per second: 1 - 2 × 0.1 = 0.8.
        Assert.Equal(0.8f, Ui.staminaFiller.fillAmount, 2);
        Ui.flyButtonPressed();
        Assert.False(hero.PlayerState());
        Assert.False(Shown("flyParticles0"));
        // Landing shows dust for under 0.6 s, and over those 0.6 s stamina climbs from 0.8 to
        // 0.83.
        Assert.True(Shown("dustParticles"));
        Wait(0.6f);
        Assert.False(Shown("dustParticles"));
        Assert.Equal(0.83f, Ui.staminaFiller.fillAmount, 2);

        Ui.flyButtonPressed();
        // With 0.05 left at 0.1 per second, stamina empties in about half a second; the hero is
        // grounded, and by the end of the second the bar is above zero again but still below 0.05.
        Ui.staminaFiller.fillAmount = 0.05f;
        Wait(1);
        Assert.False(hero.PlayerState());
        Assert.True(Ui.staminaFiller.fillAmount > 0 && Ui.staminaFiller.fillAmount < 0.05f);

        // doubleStamina halves the drain, so 2 s of flight leave 0.9.
        Start(5, MyPlayerPrefs.doubleStamina);
        Ui.flyButtonPressed();
        Wait(2);
        Assert.Equal(0.9f, Ui.staminaFiller.fillAmount, 2);
    }

    [Fact]
    public void Health_EnemyAttacksLowerTheBar()
    {
        Start(5);
        // Enemy attacks cut 0.02 off the bar within the first 1.1 s.
        Wait(1.1f);
        Assert.Equal(0.98f, Ui.healthBarFiller.fillAmount, 3);
    }

    [Fact]
    public void UpdateHealthBar_WarnsAtOrUnderAFifthCancelsAboveCapsHealingAndDiesAtZero()
    {
        Start(5);
        // npcManager is turned off so no enemy damage mixes with the amounts below.
        Obj("npcManager").SetActive(false);
        var hero = Find<HeroControllerExtension>();
        var beep = Find<SoundManager>().warningBeepSound;
        // 80 of 100 health leaves 0.2, exactly the one-fifth mark, so the glow and the beep start.
        hero.ApplyDamage(80);
        Assert.True(Shown("GlowImage"));
        Assert.True(beep.isPlaying);
        // The beep stops within 10.1 s, while isShowingWarning stays set until health rises.
        Wait(10.1f);
        Assert.False(beep.isPlaying);
        Assert.True(GameConstants.isShowingWarning);
        // One point puts health at 0.21, above a fifth, which clears both the glow and the flag;
        // the 500 that follow are capped at a full bar.
        hero.AddHealth(1);
        Assert.False(Shown("GlowImage"));
        Assert.False(GameConstants.isShowingWarning);
        hero.AddHealth(500);
        Assert.Equal(1f, Ui.healthBarFiller.fillAmount);

        // The remaining 100 points take health to zero: the robot is replaced by its death scene
        // and reasonOfFailure becomes 1 at once, but levelFailed is set only between 3.9 and 4.1 s
        // later.
        hero.ApplyDamage(100);
        Assert.False(Shown("robot"));
        Assert.True(Shown("robotDeathScene"));
        Assert.True(Find<SoundManager>().sparkSound.isPlaying);
        Assert.Equal(1, GameConstants.reasonOfFailure);
        Wait(3.9f);
        Assert.False(GameConstants.levelFailed);
        Wait(0.2f);
        Assert.True(GameConstants.levelFailed);
        Wait(2);
        Assert.True(Shown("levelFailDialogue"));
        Assert.True(Shown("reasonsOfLevelFail1"));

        Start(5, MyPlayerPrefs.doubleHealth);
        // doubleHealth doubles totalHealth to 200.
        Assert.Equal(200f, Find<HeroControllerExtension>().totalHealth);
    }

    [Fact]
    public void LevelComplete_UnlocksTheNextLevelPaysCoinsReportsAndShowsTheCoinPanel()
    {
        Start(5);
        // An unlocked count of 5 makes level 5 the highest reached. The handler is called twice,
        // yet the count only goes to 6 and 150 coins are paid once.
        PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, 5);
        Find<GamePlayManager>().LevelCompleteHandler();
        Find<GamePlayManager>().LevelCompleteHandler();
        Assert.Equal(6, PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked));
        Assert.Equal(150, PlayerPrefs.GetInt(MyPlayerPrefs.coins));
        Assert.Equal("150", Find<GpUiManager>().coinText.text);
        Assert.True(Shown("levelCompleteDialogue"));
        // Analytics names the level one-based, as level 6, with the 150 coins as its score; the
        // coin panel and the interstitial ad come only after 2.1 s.
        Assert.True(Reported("analytics Complete level 6 score 150"));
        Assert.False(Shown("coinField"));
        Wait(2.1f);
        Assert.True(Shown("coinField"));
        Assert.True(Reported("ads interstitial 2"));
    }

    [Fact]
    public void Unlock_OnlyFromTheHighestLevelAndUnderTheCap_OnWinAndOnVideo()
    {
        // Cases are level, unlocked count and the count expected afterwards: level 5 is below the
        // highest unlocked (7), so nothing changes; 15 is at the cap; only 14 at 14 goes to 15.
        // The count is set back before VideoCompleted so the video path is checked on its own.
        foreach (var (level, unlocked, after) in new[] { (5, 7, 7), (15, 15, 15), (14, 14, 15) })
        {
            Start(level);
            PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, unlocked);
            Find<GamePlayManager>().LevelCompleteHandler();
            Assert.Equal(after, PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked));
            PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, unlocked);
            Find<LevelEndHandler>().VideoCompleted();
            Assert.Equal(after, PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked));
        }
    }

    [Fact]
    public void EndDialogues_OnlyTheFirstOfAWinOrALossShows()
    {
        // A loss first blocks the later win, so no coins are paid, and the second fail call is not
        // counted again.
        Start(5);
        Find<GamePlayManager>().LevelFailHandler();
        Find<GamePlayManager>().LevelCompleteHandler();
        Find<GamePlayManager>().LevelFailHandler();
        Assert.Equal(1, GameConstants.levelFailCount);
        Assert.False(GameConstants.levelComplete);
        Assert.Equal(0, PlayerPrefs.GetInt(MyPlayerPrefs.coins));

        Start(5);
        // A win first blocks the later loss entirely.
        Find<GamePlayManager>().LevelCompleteHandler();
        Find<GamePlayManager>().LevelFailHandler();
        Assert.False(GameConstants.levelFailed);
        Assert.Equal(0, GameConstants.levelFailCount);
    }

    [Fact]
    public void LevelFail_CountsReportsAndShowsTheDialogueThenTheReason()
    {
        Start(5);
        Find<GamePlayManager>().LevelFailHandler();
        // The fail count and the analytics report happen at once; the dialogue appears between 0.9
        // and 1.1 s, and the reason panel one second after it.
        Assert.Equal(1, GameConstants.levelFailCount);
        Assert.True(Reported("analytics Fail level 6 score 0"));
        Wait(0.9f);
        Assert.False(Shown("levelFailDialogue"));
        Wait(0.2f);
        Assert.True(Shown("levelFailDialogue"));
        Assert.False(Shown("reasonsOfLevelFail1"));
        Wait(1);
        Assert.True(Shown("reasonsOfLevelFail1"));
        Assert.True(Reported("ads interstitial 2"));

        // Past the story, level 16 reports its fail screen name instead.
        Start(16);
        Find<GamePlayManager>().LevelFailHandler();
        Assert.True(Reported("ads screen: Game Robots War Level Failed. "));

        Start(5);
        // Losing the jet to the enemyJet fails the level at once.
        Get<DamageManager>("jet").ApplyDamage(1000, Obj("enemyJet"));
        Assert.True(GameConstants.levelFailed);
    }

    [Fact]
    public void EndButtons_NextGoesToLevelSelectionOrTheMenuRestartReplaysAndHomeLeaves()
    {
        // Cases are level, watch-video flag, screen expected after Next, and currentLevel
        // afterwards: level 5 moves on to 6, 15 stays at 15, and a watch-video level goes to the
        // main menu instead of level selection.
        foreach (var (level, video, screen, next) in new[] { (5, false, "ssDetails0", 6), (15, false, "ssDetails0", 15), (5, true, "mainMenu", 6) })
        {
            Start(level);
            GameConstants.isWatchVideoLevel = video;
            Find<GamePlayManager>().LevelCompleteHandler();
            Find<LevelEndHandler>().NextClicked();
            Wait(0.04f);
            Assert.True(Shown(screen));
            Assert.False(Shown("gpManager"));
            Assert.Equal(next, GameConstants.currentLevel);
        }

        Start(5);
        Find<GamePlayManager>().LevelFailHandler();
        // The buttons are pressed only after the fail dialogue has had time to show.
        Wait(1.1f);
        Find<LevelEndHandler>().RestartClicked();
        Wait(0.04f);
        Assert.True(Shown("gpManager"));
        // Restart reloads the level with the fail flag cleared, so a second failure can be raised.
        Assert.False(GameConstants.levelFailed);
        Find<GamePlayManager>().LevelFailHandler();
        Wait(1.1f);
        Find<LevelEndHandler>().HomeClicked();
        Wait(0.04f);
        Assert.True(Shown("mainMenu"));
    }

    [Fact]
    public void Pause_NearlyStopsTimeUntilResumeAndRestartReplays()
    {
        Start(5);
        Ui.ShowPauseDialogue();
        // Pausing sets time to 0.00001 rather than zero; two seconds of it still leave the timer
        // full.
        Assert.Equal(0.00001f, Time.timeScale);
        Assert.True(Shown("pauseDialogue"));
        Assert.True(Reported("ads interstitial 3"));
        Wait(2);
        Assert.Equal(1f, Ui.timerFiller.fillAmount);
        Find<PauseHandler>().ResumeClicked();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("pauseDialogue"));
        Wait(2);
        Assert.True(Ui.timerFiller.fillAmount < 1f);
        Ui.ShowPauseDialogue();
        // Restarting from the pause dialogue restores the time scale and reopens the objective
        // dialogue of the reloaded level.
        Find<PauseHandler>().RestartClicked();
        Wait(0.04f);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Shown("objectiveDialogue"));
    }
}
