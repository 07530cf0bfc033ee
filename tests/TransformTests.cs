/*
 * Checks the switches between the robot and its other forms (ground bike, jet, flying bike, bus,
 * car and submarine) and the buttons that drive them. A switch sets TorvonoScriptsHandler's
 * current form at once and shows a transform model; only after about 1.6 s does the new form
 * appear with its camera, controls and minimap target, so the tests wait that long before checking
 * them. Jet boost, jet flight and the button visibility rules by tag and form are checked
 * separately.
 */
using CnControls;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using Xunit;
using static Play;
using Form = TorvonoScriptsHandler.CurrentTransformation;

public class TransformTests
{
    static GpUiManager Ui => Find<GpUiManager>();

    /// <summary>
    /// The form enum is read straight from the handler, and MapTarget is the object the minimap
    /// follows; both are found again on each use.
    /// </summary>
    static Form CurrentForm => Find<TorvonoScriptsHandler>()._CurrentTransformation;

    static GameObject MapTarget => Get<bl_MiniMap>("bl_MiniMaphandler").m_Target;

    [Fact]
    public void RobotAndGroundBike_SwapThroughTheTransformModel()
    {
        Start(5);
        // From the robot, SwitchJetModePressed leads to the ground bike, shown through
        // transferRobo during the swap.
        Ui.SwitchJetModePressed();
        Assert.Equal(Form.bike, CurrentForm);
        Assert.False(Shown("robot"));
        Assert.True(Shown("transferRobo"));
        Wait(1.6f);
        Assert.True(Shown("groundBike"));
        Assert.Same(Obj("groundBike").transform, Get<BikeCamera>("bikeCamera").target);
        Assert.Same(Obj("groundBike"), MapTarget);
        Assert.True(Shown("RCC_Canvas"));
        // Pressing it again while on the bike leaves the robot button usable 2 s later.
        Ui.SwitchJetModePressed();
        Wait(2);
        Assert.True(Get<Button>("robotButton").interactable);
        Ui.SwitchRobotModePressed();
        Assert.Equal(Form.robot, CurrentForm);
        Wait(1.6f);
        Assert.True(Shown("robot"));
        Assert.False(Shown("bikeCamera"));
        Assert.Same(Obj("robot"), MapTarget);
    }

    [Fact]
    public void JetButton_TurnsTheRobotIntoTheJetAndTheBikeIntoTheFlyingBikeAndBack()
    {
        Start(5);
        Ui.SwitchTorvonoJetModePressed();
        Assert.Equal(Form.jet, CurrentForm);
        Wait(1.6f);
        Assert.True(Shown("jet"));
        Assert.True(Shown("jetcam"));
        Assert.True(Shown("jetControls"));
        // The jet shooting controls appear only about two seconds after the jet itself.
        Wait(2);
        Assert.True(Shown("jetShootingControls0"));
        Ui.SwitchTorvonoRobotModePressed();
        Assert.Equal(Form.robot, CurrentForm);
        Wait(1.6f);
        Assert.True(Shown("robot"));
        Assert.False(Shown("jet"));

        // From the bike (3.6 s covers the swap and the wait after it), the jet button gives the
        // flying bike, which also reports the jet form.
        Ui.SwitchJetModePressed();
        Wait(3.6f);
        Ui.SwitchTorvonoJetModePressed();
        Assert.Equal(Form.jet, CurrentForm);
        Assert.False(Shown("groundBike"));
        Wait(1.6f);
        Assert.True(Shown("jet"));
        // GroundCarActivePressed brings it back down to the bike and FlyingCarPressed lifts it
        // again.
        Ui.GroundCarActivePressed();
        Assert.Equal(Form.bike, CurrentForm);
        Wait(1.6f);
        Assert.True(Shown("groundBike"));
        Assert.False(Shown("jet"));
        Ui.FlyingCarPressed();
        Wait(1.6f);
        Assert.True(Shown("jet"));
    }

    [Fact]
    public void RobotBusAndCar_SwapBothWays()
    {
        // Level 3 starts in the bus and level 0 in the car; each converts to the robot and back,
        // and the bus is hidden while the robot is active.
        Level(3);
        var gpm = Find<GamePlayManager>();
        gpm.ConverT_Bus_robo();
        Assert.Equal(Form.robot, CurrentForm);
        Wait(1.6f);
        Assert.True(Shown("robot"));
        Assert.True(Shown("_healthBar"));
        Assert.Same(Obj("robot"), MapTarget);
        Wait(2);
        Assert.False(Shown("bus"));
        gpm.ConverT_Robo_Bus();
        Wait(1.6f);
        Assert.True(Shown("bus"));
        Assert.True(Shown("busCam"));
        Assert.False(Shown("robot"));
        Assert.Same(Obj("bus"), MapTarget);

        Level(0);
        gpm = Find<GamePlayManager>();
        gpm.ConverT_Car_robo();
        Assert.Equal(Form.robot, CurrentForm);
        Wait(1.6f);
        Assert.True(Shown("robot"));
        Assert.False(Shown("carCam"));
        gpm.ConverT_Robo_Car();
        Wait(1.6f);
        Assert.True(Shown("car"));
        Assert.Same(Obj("car"), MapTarget);
        Wait(0.5f);
        // The car conversion button comes back 0.5 s after the car appears.
        Assert.True(Shown("car_conversion_btn"));
    }

    [Fact]
    public void SharkButton_TurnsTheRobotIntoTheSubmarineOnlyUnderWaterAndIsUnlockedFromItsTargetLevel()
    {
        Start(5);
        var shark = Find<TorvonoSharkButtonLockHandler>();
        // Without isSharkUnderWater the button only opens the jump-into-water dialog.
        shark.SwitchSharkTransformationPressed();
        Assert.True(Shown("_jumpintowaterDialog"));
        Assert.False(Shown("robotToSubmarine"));
        Find<GamePlayManager>().isSharkUnderWater = true;
        shark.SwitchSharkTransformationPressed();
        Assert.True(Shown("robotToSubmarine"));
        Assert.False(Shown("robot"));
        Assert.Equal(Form.shark, CurrentForm);
        Wait(1.6f);
        Assert.True(Shown("_submarine"));
        Assert.True(Shown("submarineCanvas"));
        Assert.Same(Obj("_submarine"), MapTarget);

        // From level 10 on, the shark lock is hidden.
        Level(10);
        Assert.False(Shown("sharkButtonLock"));
    }

    [Fact]
    public void JetBoost_TurnsOnTheEffectsAndFullSpeedAndOffAgain()
    {
        Start(5);
        Ui.SwitchTorvonoJetModePressed();
        Wait(1.6f);
        var profile = Get<PostProcessingBehaviour>("jetcam").profile;
        // Boost turns on the chromatic aberration, particles and sound at once; the jet's speed
        // reaches 150 two frames later and drops back to 5 after deactivation.
        Ui.JetBoostPressed();
        Assert.True(profile.chromaticAberration.enabled);
        Assert.True(Shown("boostParticles"));
        Assert.True(Find<GamePlayManager>().boostSound.isPlaying);
        Wait(0.04f);
        Assert.Equal(150f, Get<FlightSystem>("jet").Speed);
        Ui.JetBoostDactive();
        Assert.False(profile.chromaticAberration.enabled);
        Assert.False(Shown("boostParticles"));
        Wait(0.04f);
        Assert.Equal(5f, Get<FlightSystem>("jet").Speed);
    }

    [Fact]
    public void JetFlight_SteersFiresSwitchesCamerasAndShowsTheGroundCarButtonInAConversionZone()
    {
        Start(6);
        Ui.SwitchTorvonoJetModePressed();
        Wait(1.6f);
        Transform jet = Obj("jet").transform;
        // Level 6's jet can switch to the cockpit camera, which FlightView lists among its
        // cameras.
        Assert.Contains(Obj("cockpitCam"), Find<FlightView>().Cameras);
        Wait(4.5f);
        // The ground car button shows inside a conversion zone reached 4.5 s into the flight and
        // is gone two seconds later; level 5's flight never shows it.
        Assert.True(Shown("groundcarbutton"));
        Wait(2);
        Assert.False(Shown("groundcarbutton"));
        Find<PlayerController>().RocketButton(true);
        Wait(1.5f);
        Assert.False(Obj("enemyJet"));
        // Full PlaneHorizontal turns the jet's yaw into the 1 to 180 degree range within half a
        // second.
        CnInputManager.SetAxis("PlaneHorizontal", 1);
        Wait(0.5f);
        Assert.InRange(jet.eulerAngles.y, 1f, 180f);
        Find<PlayerController>().SwitchCamera();
        Assert.True(Shown("cockpitCam"));
        Assert.False(Shown("jetcam"));
        float health = Find<GamePlayManager>().healthBarFiller.fillAmount;
        // JethealthBar takes 0.2 off the bar.
        Find<GamePlayManager>().JethealthBar();
        Assert.Equal(health - 0.2f, Find<GamePlayManager>().healthBarFiller.fillAmount, 3);

        Start(5);
        Ui.SwitchTorvonoJetModePressed();
        Wait(6);
        Assert.False(Shown("groundcarbutton"));
    }

    [Fact]
    public void GameManagerBike_SwapsRobotAndBikeWithTheTransformAnimation()
    {
        Start(5);
        var swap = Find<GameManagerBike>();
        // GameManagerBike swaps through the TransformerRobo animation: the robot model hides at
        // once, the bike and its canvas show by 2.1 s, and the RobotButton one second later.
        swap.RobotToBikeFun();
        Assert.False(Shown("robotModel"));
        Assert.True(Get<Animation>("TransformerRobo").IsPlaying("RobotToBike"));
        Wait(2.1f);
        Assert.False(Shown("TransformerRobo"));
        Assert.True(Shown("vehicle0"));
        Assert.True(Shown("BikeCanvas"));
        Assert.Same(Obj("vehicle0").transform, Get<BikeCamera>("bikeCamera").target);
        Wait(1);
        Assert.True(Shown("RobotButton"));
        // The bike is moved first so the swap back can be seen placing the robot where the bike
        // stood.
        Obj("vehicle0").transform.position = new Vector3(7, 0, 7);
        swap.BikeToRobotFun();
        Assert.False(Shown("vehicle0"));
        Assert.True(Get<Animation>("TransformerRobo").IsPlaying("BikeToRobot"));
        Wait(2.1f);
        Assert.True(Shown("robotModel"));
        Assert.Equal(new Vector3(7, 0, 7), Obj("robot").transform.position);
    }

    [Fact]
    public void TransformationButtons_ShowByTagAndFormLockWithThePanelAndRouteShootingControlsByForm()
    {
        Start(5);
        var buttons = Find<TorvonoScriptsHandler>();
        // Tags are changed here so the by-tag calls hide only the buttons carrying jetTag and
        // leave the others shown.
        buttons._transformationButtons[1].tag = "jetTag";
        buttons._transformationFlyingButtons[2].tag = "jetTag";
        buttons.EnableTransformationButton("jetTag", false);
        buttons.EnableFlyingTransformationButton("jetTag", false);
        Assert.True(Shown("_transformationButtons0"));
        Assert.False(Shown("_transformationButtons1"));
        Assert.False(Shown("_transformationFlyingButtons2"));
        // Disabling by form hides only the button for that form, so the bike button stays.
        buttons.EnableTransformationButton(Form.jet, false);
        buttons.EnableTransformationButton(Form.bus, false);
        Assert.False(Shown("_robotJet"));
        Assert.True(Shown("_robotBike"));
        // Locking a button makes it non-interactable and hides the whole transform button panel;
        // passing true shows the panel again.
        buttons.InteractableTransformationButton(Obj("bikeButton"));
        Assert.False(Get<Button>("bikeButton").interactable);
        Assert.False(Shown("_transformButtonsParent"));
        buttons.InteractableTransformationButton(Obj("bikeButton"), true);
        Assert.True(Shown("_transformButtonsParent"));
        // The form is set directly so the shooting-control call acts on the bike set, leaving the
        // robot's controls shown.
        buttons._CurrentTransformation = Form.bike;
        buttons.EnableShootingControsl(false);
        Assert.False(Shown("bikeShootingControls0"));
        Assert.True(Shown("robotShootingControls0"));
        buttons.EnableAirCraft(false);
        Assert.False(Shown("airCraft"));
    }
}
