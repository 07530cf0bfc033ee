/*
 * Loads levels through the static Play helpers and checks what the game manager shows: the form
 * (bus, car or robot) and camera each level starts in, the shared objects the robot level turns
 * on, how long the UI controls stay hidden for each level's cutscene, and which screen the
 * TakeToSs, PlayLevel and takeToMm flags lead to.
 */
using UnityEngine;
using Xunit;
using static Play;

public class GameManagerTests
{
    [Fact]
    public void BusLevelStartsInTheBusWithItsCameraAndTheMinimapOnIt()
    {
        Level(3);
        Assert.True(Shown("bus"));
        Assert.True(Shown("busCam"));
        Assert.False(Shown("robot"));
        Assert.Same(Obj("bus"), Get<bl_MiniMap>("bl_MiniMaphandler").m_Target);
    }

    [Fact]
    public void ScreenOnLoad_RobotLevelTurnsOnTheSharedObjectsAndGivesBackTheUiAfterTheCutscene()
    {
        Level(5);
        Assert.True(Shown("robot"));
        foreach (string shared in new[] { "Environment", "EnvironmentTorvono", "levelHandler", "npcManager", "gpUiManager", "gpManager" })
            Assert.True(Shown(shared), shared);
        Assert.False(Shown("AllUiControls"));
        Assert.False(GameConstants.PlayLevel);
        Wait(1);
        Assert.True(Shown("AllUiControls"));
        Assert.True(Shown("playerCam"));
        Assert.True(Shown("robotCanvas"));
    }

    [Fact]
    public void SetGame_StartsEachLevelInItsFormAndHidesTheUiForItsCutscene()
    {
        // Each entry is a level, the form it must start in and the seconds its UI stays hidden;
        // level 12 has no cutscene, so its UI must show at once.
        var levels = new[] { (3, "bus", 8f), (4, "bus", 3f), (7, "bus", 2f), (0, "car", 8f), (1, "car", 8f), (2, "car", 8f), (8, "car", 2f), (6, "robot", 1f), (12, "robot", 0f) };
        foreach (var (level, form, cutscene) in levels)
        {
            Level(level);
            Assert.True(Shown(form), level + " starts in " + form);
            Assert.Equal(form == "robot", Shown("robot"));
            Assert.Equal(cutscene > 0, !Shown("AllUiControls"));
            // Checking 0.1 s before and after the cutscene's end pins the moment the UI returns;
            // for level 4 the UI is hidden after 2.9 s and shown after 3.1 s.
            Wait(cutscene - 0.1f);
            Assert.Equal(cutscene > 0, !Shown("AllUiControls"));
            Wait(0.2f);
            Assert.True(Shown("AllUiControls"), level + " gives the UI back");
            Assert.Equal(form == "car", Shown("carCam"));
        }
    }

    [Fact]
    public void ScreenFlags_LevelSelectionWinsThenGameplayElseTheMainMenuWithAnAdFromTheSecondVisit()
    {
        Reset();
        GameConstants.TakeToSs = GameConstants.PlayLevel = true;
        Load();
        Assert.True(Shown("ssDetails0"));
        Assert.False(Shown("gpManager"));
        Assert.True(Find<SoundManager>().selectionScreenMusic.isPlaying);
        Assert.True(Reported("ads banner"));
        Assert.False(GameConstants.TakeToSs || GameConstants.PlayLevel);

        Reset();
        GameConstants.PlayLevel = GameConstants.takeToMm = true;
        Load();
        Assert.True(Shown("mainMenu"));
        Assert.False(Shown("gpManager"));
        Assert.True(Reported("ads banner"));
        Assert.False(Reported("ads interstitial 1"));
        // The flag is set again for a second load, and only that second main-menu visit must
        // report the first interstitial.
        GameConstants.takeToMm = true;
        Load();
        Assert.True(Reported("ads interstitial 1"));
    }
}
