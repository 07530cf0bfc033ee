/*
 * Exercises the hero's weapons: the minigun's open, fire and close cycle with its effect on the
 * camera's vertical limit, the rocket launcher and its cooldown, weapon equipping, and the bike,
 * flying-bike and submarine fire buttons. Timings are checked against the gun-open animation and
 * the rocket cooldown by running the scene for set spans.
 */
using UnityEngine;
using Xunit;
using static Play;

public class WeaponTests
{
    /// <summary>
    /// enemy0 stays at 20 hit points on level 5 while nothing hits it, as the untouched checks
    /// show.
    /// </summary>
    static float EnemyHitPoints => Get<CharacterDamage>("enemy0").hitPoints;

    [Fact]
    public void Minigun_OpensFiresAfterTheAnimationDamagesKillsAndClosesWithTheCameraLimitsFollowing()
    {
        Start(5);
        var gpm = Find<GamePlayManager>();
        var cam = Find<HeroCamera>();
        gpm.OnFireDown();
        Assert.True(Get<Animation>("Gun").IsPlaying("gun_open"));
        // For 0.66 s the guns are still opening, so there is no damage yet and the camera keeps
        // its 80° limit.
        Wait(0.66f);
        Assert.Equal(20f, EnemyHitPoints);
        Assert.Equal(80f, cam.maxAngleY);
        // Once firing starts, the limit narrows to 30 and 0.08 s cost the enemy 6 to 14 points; it
        // dies within another 0.5 s.
        Wait(0.08f);
        Assert.Equal(30f, cam.maxAngleY);
        Assert.InRange(20f - EnemyHitPoints, 6f, 14f);
        Wait(0.5f);
        Assert.Equal("1/3", Get<UnityEngine.UI.Text>("criminalCount").text);
        // Releasing restores the 80° limit and plays the closing animation on the second gun.
        gpm.OnFireUp();
        Assert.Equal(80f, cam.maxAngleY);
        Assert.True(Get<Animation>("Gun1").IsPlaying("gun_close"));
    }

    [Fact]
    public void Minigun_ReleasedBeforeTheGunsOpenNeverFires()
    {
        Start(5);
        // Released at 0.5 s, before the opening ends, the gun never fires and the limit is left
        // untouched.
        Find<GamePlayManager>().OnFireDown();
        Wait(0.5f);
        Find<GamePlayManager>().OnFireUp();
        Wait(1);
        Assert.Equal(20f, EnemyHitPoints);
        Assert.Equal(80f, Find<HeroCamera>().maxAngleY);
    }

    [Fact]
    public void Rocket_LocksTheButtonHomesOnTheTargetKillsAndUnlocksAfterTenSeconds()
    {
        Start(5);
        var button = Find<GpUiManager>().rocketLauncherButton;
        // The button locks, the cooldown shows and the sound flag is set; the rocket kills enemy0
        // within a second and the fired sound is reported once.
        Find<GpUiManager>().rocketFireButtonPressed();
        Assert.False(button.interactable);
        Assert.True(Shown("rocketCooldown"));
        Assert.True(Find<SoundManager>().playRocketSoundOnce);
        Wait(1);
        Assert.False(Obj("enemy0"));
        Assert.Equal("1/3", Get<UnityEngine.UI.Text>("criminalCount").text);
        Assert.Single(Report.FindAll(l => l.EndsWith("sound rocketFiredSound")));
        // After ten seconds in all, the button unlocks and the sound flag clears.
        Wait(9);
        Assert.True(button.interactable);
        Assert.False(Find<SoundManager>().playRocketSoundOnce);
        Find<GpUiManager>().rocketFireButtonPressed();
        // The timer keeps draining after a second rocket is fired.
        float timer = Find<GpUiManager>().timerFiller.fillAmount;
        Wait(1);
        Assert.True(Find<GpUiManager>().timerFiller.fillAmount < timer);
    }

    [Fact]
    public void EquipWeapon_PulsesCombatOnceAndTheWeaponryShowsOnLevelsThatAskForIt()
    {
        Start(5);
        var hero = Find<HeroCtrl>();
        Assert.True(Shown("miniGun"));
        Find<GpUiManager>().equipWeaponButtonPressed();
        // doCombat is true only briefly: within 0.2 s it is cleared and the weapon is drawn.
        Assert.True(hero.doCombat);
        Wait(0.2f);
        Assert.False(hero.doCombat);
        Assert.True(hero.weaponDrawn);

        // Level 3 leaves the minigun inactive.
        Level(3);
        Assert.False(Obj("miniGun").activeSelf);
    }

    [Fact]
    public void OtherWeaponButtons_TheBikeGunsTheFlyingBikesAndTheSubmarinesLaunchers()
    {
        Start(5);
        var gpm = Find<GamePlayManager>();
        // The bike fire buttons narrow and restore the camera limit the same way the minigun does.
        gpm.OnTorvonoBikeFireDown();
        Wait(0.04f);
        Assert.Equal(30f, Find<HeroCamera>().maxAngleY);
        gpm.OnTorvonoBikeFireUp();
        Assert.Equal(80f, Find<HeroCamera>().maxAngleY);

        Find<GpUiManager>().SwitchTorvonoJetModePressed();
        Wait(1.6f);
        // In the jet form, the BikeWeaponHandler rocket destroys the enemyJet within 1.5 s.
        Find<BikeWeaponHandler>().RocketButton(true);
        Wait(1.5f);
        Assert.False(Obj("enemyJet"));
        Find<BikeWeaponHandler>().RocketButton(false);

        Start(5);
        gpm = Find<GamePlayManager>();
        gpm.isSharkUnderWater = true;
        Find<TorvonoSharkButtonLockHandler>().SwitchSharkTransformationPressed();
        Wait(1.6f);
        // Submarine bullets exist within 0.1 s of pressing and are gone 3.5 s after release.
        Find<PlayerControllerShark>().BulletButton(true);
        Wait(0.1f);
        Assert.NotNull(Find<MoverBullet>());
        Find<PlayerControllerShark>().BulletButton(false);
        Wait(3.5f);
        Assert.Null(Find<MoverBullet>());
    }
}
