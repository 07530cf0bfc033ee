/*
 * Plays level 5 through the static Play helpers and checks effects by their visible results: the
 * rocket's explosion and debris appear and then expire, the radar, water, turret and name tag
 * turn, scroll or face as expected, and the frame-rate text reaches the report.
 */
using UnityEngine;
using Xunit;
using static Play;

public class EffectsTests
{
    [Fact]
    public void Effects_TheRocketsExplosionThrowsDebrisThatExpiresAndTheSceneryMoves()
    {
        Start(5);
        Find<GpUiManager>().rocketFireButtonPressed();
        Wait(0.5f);
        Assert.NotNull(Find<Explosion>());
        Assert.True(Find<Rigidbody>().velocity.magnitude > 0);
        Wait(2);
        Assert.Null(Find<Rigidbody>());
        Wait(1);
        Assert.Null(Find<Explosion>());

        Transform radar = Obj("radar").transform;
        Material water = Get<MeshRenderer>("water").materials[0];
        float turned = radar.eulerAngles.y, scrolled = water.GetTextureOffset("_MainTex").x;
        Wait(1);
        // Adding 360 before % 360 keeps the turn positive across the wrap: going from 300 to 30
        // degrees gives (30 - 300 + 360) % 360 = 90.
        Assert.Equal(90f, (radar.eulerAngles.y - turned + 360) % 360, 0);
        Assert.Equal(1f, water.GetTextureOffset("_MainTex").x - scrolled, 2);
        Assert.Equal(-1f, Obj("turret").transform.forward.x, 2);
        Assert.Equal(180f, Obj("nameTag").transform.eulerAngles.y, 1);
    }

    [Fact]
    public void ShowFps_ShowsTheFrameRateOnceASecond()
    {
        Level(5);
        Wait(1.1f);
        Assert.Contains(Report, l => l.Contains("FPS Display text") && l.Contains("FPS     AvgFps : 5"));
    }
}
