/*
 * Swaps the player between a robot and a bike, vehicle[0], by playing transform clips on
 * TransformerRobo's Animation. It then places the target object at the source's pose and switches
 * cameras and canvases. RobotToBikeFun and BikeToRobotFun start coroutines that hide the opposite
 * switch button during the change and show it one second after the change finishes. Start must
 * cache Anim before either entry point is used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManagerBike : MonoBehaviour {

    public GameObject[] vehicle;

    public GameObject[] GpButtons;

    public GameObject RoboData;
    public GameObject Robot;
    public GameObject RobotCam;
    Animation Anim;
    public GameObject TransformerRobo;

    public GameObject BikeButton;
    public GameObject RobotButton;
    public GameObject PauseButton;
    public GameObject TimeBar;
    public GameObject BikeCanvas;

    public int currentLevel;

    public GameObject BikeCamera;
    BikeControl Bike;
    public BikeCamera bikeCam;
    public Transform RobotPos;
    public Transform BikePos;

    public GameObject HintText;
    public GameObject stunts;

    // Use this for initialization
    void Start () {
        Anim = TransformerRobo.GetComponent<Animation>();
    }

    public void RobotToBikeFun() {
        Robot.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        TransformerRobo.SetActive(true);
        // Speed is set per clip state, so the clip plays at 1.5×.
        Anim["RobotToBike"].speed = 1.5f;
        Anim.Play("RobotToBike");
        // RobotPos now points at the animation rig's transform, so BikePosition puts the bike
        // where TransformerRobo stands.
        RobotPos = TransformerRobo.transform;
        StartCoroutine(ToBike());
    }

    IEnumerator ToBike()
    {
        BikePosition();
        BikeButton.SetActive(false);
        // Relies on RobotCam's hierarchy: child 1, then 0, then 0. ToRobot re-enables the same
        // object, so reordering those children breaks both lookups.
        RobotCam.gameObject.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive(false);
        // A fixed 2 s pause, during which the robot-to-bike clip plays before the bike appears.
        yield return new WaitForSeconds(2);
        RobotCam.SetActive(false);
        TransformerRobo.SetActive(false);
        BikeCanvas.SetActive(true);
        PauseButton.SetActive(true);
        TimeBar.SetActive(true);
        vehicle[0].SetActive(true);
        BikeCamera.SetActive(true);
        // The target must be set before StartCam so the camera starts on the bike.
        bikeCam.target = vehicle[0].transform;
        bikeCam.StartCam();
        vehicle[0].gameObject.GetComponent<BikeControl>();
        yield return new WaitForSeconds(1f);
        // The robot button comes back one second after the bike is live, so no reverse change can
        // start during the swap.
        RobotButton.SetActive(true);
    }

    public void BikePosition()
    {
        vehicle[0].gameObject.transform.position = RobotPos.position;
        vehicle[0].gameObject.transform.eulerAngles = RobotPos.eulerAngles;
    }


    public void BikeToRobotFun() {
        // This stores a reference, not a copy. ToRobot runs RobotPosition before its first yield,
        // so the robot takes the bike's last pose.
        BikePos = vehicle[0].transform;
        Robot.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        vehicle[0].gameObject.SetActive(false);
        BikeCamera.SetActive(false);
        TransformerRobo.SetActive(true);
        RobotCam.SetActive(true);
        ButtonDeactive();
        HintText.SetActive(false);
        StartCoroutine(ToRobot());
    }

    IEnumerator ToRobot()
    {
        RobotPosition();
        RobotButton.SetActive(false);
        // The clip's speed is set before Play, as in RobotToBikeFun.
        Anim["BikeToRobot"].speed = 1.5f;
        Anim.Play("BikeToRobot");
        BikeCanvas.SetActive(false);
        // Waits for the length of the Animation's default clip before restoring the robot model.
        yield return new WaitForSeconds(Anim.clip.length);
        TransformerRobo.SetActive(false);
        Robot.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        RobotCam.gameObject.transform.GetChild(1).gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        BikeButton.SetActive(true);
        PauseButton.SetActive(true);
        TimeBar.SetActive(true);
    }

    public void RobotPosition()
    {
        Robot.transform.position = BikePos.position;
        Robot.transform.eulerAngles = BikePos.eulerAngles;
    }

    /// <summary>
    /// Shows every entry in GpButtons; ButtonDeactive below hides them the same way. Both do
    /// nothing on an empty array.
    /// </summary>
    public void ButtonActive()
    {
        for(int i = 0; i < GpButtons.Length; i++)
        {
            GpButtons[i].SetActive(true);
        }
    }

    public void ButtonDeactive()
    {
        for (int i = 0; i < GpButtons.Length; i++)
        {
            GpButtons[i].SetActive(false);
        }
    }

    public void StuntsHide()
    {
        stunts.SetActive(false);
    }
}
