/*
 * Drives the GamePlay scene through the level flow and checks what a player sees: the start of a
 * level, the kill counter and the endings it triggers, level-specific enemy rules, the rescue
 * level, path markers and each level's objective dialogue. Every test begins with Play's Start,
 * Level or Reset, which restore the static GameConstants fields and clear PlayerPrefs before a
 * level loads. Kill is the shared step: it deals lethal damage to a named enemy and lets one frame
 * pass so the counter label has updated before the test reads it.
 */
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class GamePlayTests
{
    /// <summary>
    /// The label reads "killed/total", e.g. "2/3" after two of three kills.
    /// </summary>
    static Text KillText => Get<Text>("criminalCount");

    /// <summary>
    /// 100 damage is enough to kill each enemy the tests name; the 0.02 s wait is one frame, half
    /// of the 0.04 s that Level runs for its first two frames.
    /// </summary>
    static void Kill(string enemy)
    {
        Get<CharacterDamage>(enemy).ApplyDamage(100, Vector3.zero, Vector3.zero, null, true, false);
        Wait(0.02f);
    }

    [Fact]
    public void GameplayStart_SetsSkinsMusicObjectiveStartAndKillBarThenShowsTheRobotAfterTwoSeconds()
    {
        // Reset and LoadLevel are called separately because Reset restores every static
        // GameConstants field to its default, so a currentRobot set before Level would be wiped;
        // setting it between the two keeps it.
        Reset();
        GameConstants.currentRobot = 2;
        // Level indices start at zero while the objective text counts from one, so index 5 reads
        // "Level 6".
        GamePlayScene.LoadLevel(5);
        Wait(0.04f);
        var gpm = Find<GamePlayManager>();
        Assert.Same(gpm.robotBodyTexture[2], gpm.robotBody.mainTexture);
        Assert.Same(gpm.bikeTexture[2], gpm.bikeMat.mainTexture);
        Assert.True(Find<SoundManager>().gpMusic.isPlaying);
        Assert.True(Shown("objectiveDialogue"));
        Assert.Equal("Level 6: stop the criminals", Get<Text>("objectiveText").text);
        Assert.Equal(Vector3.zero, Obj("robot").transform.position);
        Assert.Equal("0/3", KillText.text);
        // One second in, the timer is still full while the objective dialogue stays open, and the
        // health bar turns up only between one and two seconds.
        Wait(1);
        Assert.Equal(1f, Find<GpUiManager>().timerFiller.fillAmount);
        Assert.False(Shown("_healthBar"));
        Wait(1);
        Assert.True(Shown("_healthBar"));
        Assert.True(Shown("robocarConversionButtons"));
        // Dismissing the dialogue is what lets the timer start draining.
        Find<ObjectiveDialogueHandler>().OkClicked();
        Wait(1);
        Assert.False(Shown("objectiveDialogue"));
        Assert.True(Find<GpUiManager>().timerFiller.fillAmount < 1f);

        // Level 3 hides the robot and its health bar within 2.1 s, unlike level 5 where both are
        // shown.
        Level(3);
        Wait(2.1f);
        Assert.False(Shown("robot"));
        Assert.False(Shown("_healthBar"));
    }

    [Fact]
    public void Kills_CountToTheTotalThenSlowMotionTheJetEndCameraAndTheCompleteDialogue()
    {
        // On level 12 the third kill slows time to 0.3 and switches on jetEndCam; the complete
        // dialogue is still hidden 2.6 s later, shows by 5 s, and time is back at normal speed
        // once it does.
        Start(12);
        Kill("enemy0");
        Kill("enemy1");
        Assert.Equal("2/3", KillText.text);
        Assert.Equal(1f, Time.timeScale);
        Kill("enemy2");
        Assert.Equal("3/3", KillText.text);
        Assert.Equal(0.3f, Time.timeScale);
        Assert.True(Obj("jetEndCam").activeSelf);
        Wait(2.6f);
        Assert.False(Shown("levelCompleteDialogue"));
        Wait(2.4f);
        Assert.True(Shown("levelCompleteDialogue"));
        Assert.Equal(1f, Time.timeScale);

        // Level 5 slows time on its last kill as well, but keeps jetEndCam off.
        Start(5);
        foreach (string enemy in new[] { "enemy0", "enemy1", "enemy2" })
            Kill(enemy);
        Assert.Equal(0.3f, Time.timeScale);
        Assert.False(Obj("jetEndCam").activeSelf);
    }

    [Fact]
    public void EnemyKilled_DualLevelsCompleteElsewhereAndFlyingLevelsSpawnOnceTheGroundIsClear()
    {
        // On level 11, reaching 3/3 leaves the time scale at 1, so the slow-motion ending does not
        // start there.
        Start(11);
        foreach (string enemy in new[] { "enemy0", "enemy1", "enemy2" })
            Kill(enemy);
        Assert.Equal("3/3", KillText.text);
        Assert.Equal(1f, Time.timeScale);

        // Level 9 counts to 5: the enemySpawner stays off until the third ground enemy dies, and
        // that kill also stores flyingTutorialStatus as 1.
        Start(9);
        Kill("enemy0");
        Kill("enemy1");
        Assert.False(Shown("enemySpawner"));
        Kill("enemy2");
        Assert.Equal("3/5", KillText.text);
        Assert.True(Shown("enemySpawner"));
        Assert.Equal(1, PlayerPrefs.GetInt("flyingTutorialStatus"));
    }

    [Fact]
    public void EnemyKilled_PastTheStoryEachFullRoundResetsTheCountAndHeals()
    {
        // Each pair is a level past the story and the health bar fill expected after 50 damage
        // followed by a full round of three kills: 0.7 on level 16 and 0.6 on level 17.
        foreach (var (level, healed) in new[] { (16, 0.7f), (17, 0.6f) })
        {
            Start(level);
            Assert.Equal("0/3", KillText.text);
            Find<HeroControllerExtension>().ApplyDamage(50);
            Kill("enemy0");
            Kill("enemy1");
            Kill("enemy2");
            Assert.Equal(healed, Find<GpUiManager>().healthBarFiller.fillAmount, 3);
            Assert.Equal(1f, Time.timeScale);
        }
    }

    [Fact]
    public void Kills_TheYachtAlwaysCountsAndAnEnemyJetOnlyWhenThePlayersJetKilledIt()
    {
        // A null attacker still counts the yacht, while an enemyJet hit by the robot adds nothing,
        // so the label reads 1/3 both times.
        Start(5);
        Get<DamageManager>("yacht").ApplyDamage(100, null);
        Wait(0.02f);
        Assert.Equal("1/3", KillText.text);
        Get<DamageManager>("enemyJet").ApplyDamage(100, Obj("robot"));
        Wait(0.02f);
        Assert.Equal("1/3", KillText.text);

        // After the 1.6 s transformation into the jet, its bullets destroy the enemyJet and the
        // count goes to 1/3. Assert.False on the GameObject relies on Unity's overloaded bool,
        // which is false once the object is destroyed.
        Start(5);
        Find<GpUiManager>().SwitchTorvonoJetModePressed();
        Wait(1.6f);
        Find<PlayerController>().BulletButton(true);
        Wait(1.5f);
        Assert.False(Obj("enemyJet"));
        Assert.Equal("1/3", KillText.text);
    }

    [Fact]
    public void Rescue_ThePickingSpotMovesTheHeroThePickUpBringsTheControlsBackAndTheFinalSpotCompletes()
    {
        // Driving backward on level 6 until z passes -10 reaches the picking spot, which moves the
        // hero on to z -14 (compared to zero decimal places).
        Start(6);
        Transform robot = Obj("robot").transform;
        CnInputManager.SetAxis("Vertical", -1);
        while (robot.position.z > -10)
            Wait(0.02f);
        CnInputManager.SetAxis("Vertical", 0);
        Assert.Equal(-14f, robot.position.z, 0);
        // The controls are hidden first so the pick-up can be seen bringing the first of them back
        // within 1.1 s.
        foreach (GameObject control in Find<GpUiManager>().commonControls)
            control.SetActive(false);
        Find<GpUiManager>().pickUpButtonPressed();
        Wait(1.1f);
        Assert.True(Shown("commonControls0"));
        Assert.True(Find<HeroCtrl>().carrying);
        // Six more seconds of backward driving while carrying reach the final spot, which shows
        // the complete dialogue.
        CnInputManager.SetAxis("Vertical", -1);
        Wait(6);
        Assert.True(Shown("levelCompleteDialogue"));
    }

    [Fact]
    public void PathMarkers_TurnThePathFollowerToItsNextPoint()
    {
        // The marker is gone by 3.7 s and the follower stands exactly on pathPoint1 five seconds
        // later.
        Level(5);
        Wait(3.7f);
        Assert.False(Shown("pathMarker"));
        Wait(5);
        Assert.Equal(Obj("pathPoint1").transform.position, Obj("pathFollower").transform.position);
    }

    [Fact]
    public void LevelHandlers_ShowTheirLevelsObjectiveWhenTheLevelTurnsThemOn()
    {
        // Level clears Report, so each count covers one level only: the objective line for the
        // one-based level number is reported twice, except on level 7 where it appears once.
        foreach (int level in new[] { 0, 1, 2, 3, 4, 5, 6, 16, 7 })
        {
            Level(level);
            Assert.True(Shown("objectiveDialogue"));
            Assert.Equal(level == 7 ? 1 : 2, Report.Count(l => l.Contains("objectiveText text \"Level " + (level + 1))));
        }
    }
}
