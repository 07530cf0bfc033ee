/*
 * Drives the submarine form: entering it under water, stick and button movement, diving and range
 * detection, boost speed and damage on the health bar.
 */
using CnControls;
using UnityEngine;
using Xunit;
using static Play;

public class SubmarineTests
{
    [Fact]
    public void Submarine_StickFlagsWithADeadZoneMovesUnderWaterRisesBelowTheLinePulsesInRangeAndTakesDamage()
    {
        Start(5);
        // The under-water flag has to be set before the shark button is pressed, or only the
        // jump-into-water dialog opens; the 1.6 s wait covers the transformation.
        Find<GamePlayManager>().isSharkUnderWater = true;
        Find<TorvonoSharkButtonLockHandler>().SwitchSharkTransformationPressed();
        Wait(1.6f);
        var sub = Find<SubmarineController>();
        var stick = Get<SimpleJoystick>("Joystick");
        Transform body = Obj("_submarine").transform;
        // ±0.3 lies inside the stick's dead zone, so no direction flag is set and the body stays
        // kinematic.
        stick.horizontalJoyStick_Movement = 0.3f;
        stick.verticalJoyStick_Movement = -0.3f;
        Wait(0.1f);
        Assert.False(sub.right || sub.back);
        Assert.True(Get<Rigidbody>("_submarine").isKinematic);
        stick.horizontalJoyStick_Movement = 0;
        stick.verticalJoyStick_Movement = 1;
        sub.UpBtnPressed();
        Wait(0.5f);
        Assert.True(sub.forward);
        Assert.False(Get<Rigidbody>("_submarine").isKinematic);
        // Full forward with Up held makes the body non-kinematic and brings it to (0, 10, 0).
        Assert.Equal(new Vector3(0, 10, 0), body.position);
        sub.UpBtnReleased();

        sub.DownBtnPressed();
        Wait(3);
        sub.DownBtnReleased();
        Assert.True(sub.underWater);
        Assert.True(body.position.z > 0);
        Assert.False(Shown("robotButton"));
        // One short wait after the dive, isInRange is set and the rocket button pulses.
        Wait(0.1f);
        Assert.True(SubmarineController.isInRange);
        Assert.True(Get<Animation>("_rocketButton").IsPlaying("pulse"));
        float depth = body.position.y;
        sub.UpBtnPressed();
        Wait(0.2f);
        Assert.True(body.position.y > depth);

        // Boost changes ForwardSpeed from 10 to 280 and back, and 25 damage leaves 0.75 of the
        // bar.
        sub.Boost(true);
        Assert.Equal(280f, sub.ForwardSpeed);
        sub.Boost(false);
        Assert.Equal(10f, sub.ForwardSpeed);
        sub.ApplyDamage(25);
        Assert.Equal(0.75f, Find<GpUiManager>().healthBarFiller.fillAmount, 3);
    }
}
