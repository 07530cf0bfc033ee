/*
 * Drives a submarine from a joystick. On each physics step it turns stick deflection into
 * direction flags, then moves and turns Movable from those flags. It also checks whether Movable
 * is below a fixed depth, and that check gates forward, back and turning movement and the shark
 * animator. A static isInRange flag, set by trigger callbacks, decides whether the rocket button
 * animates. Health starts from totalHealth at the current level, and each hit is passed to
 * GamePlayManager as a 0–1 fraction.
 */
using UnityEngine;

public class SubmarineController : MonoBehaviour
{
    /// <summary>
    /// Static, so one value is shared by every instance; OnTriggerStay sets it and OnTriggerExit
    /// clears it.
    /// </summary>
    public static bool isInRange = false;  

    public float healthLeft;
    public float[] totalHealth;
    int crntLvl;

    public Transform _Shark;

    private Animator _sharkAnim;

    public bool shouldHideButton = true;



    public GamePlayManager _GamePlayManager;
    public Transform _rocketTransform;
    public GameObject _rocket;

    public GameObject _rocketButton;


    public float ForwardSpeed, BackWardSpeed, turnSpeed, UpSpeed, DownSpeed;
    public Rigidbody Submarine;

    public GameObject Movable;
    public CnControls.SimpleJoystick Joystick;

   
    public bool testVar, forward, back, left, right, up, down, underWater, isBoost;
    /// <summary>
    /// Holds the ForwardSpeed from Start so that Boost(false) can restore it.
    /// </summary>
    private float defaultSpeed;

    // Use this for initialization
    void Start () {
        // _Shark must carry an Animator, because FixedUpdate switches it on and off with depth.
        _sharkAnim = _Shark.GetComponent<Animator>();
        
        defaultSpeed = ForwardSpeed;
        crntLvl = GameConstants.currentLevel;

        // GameConstants.currentLevel indexes totalHealth, so the array needs an entry for each
        // level that is played.
        healthLeft = totalHealth[crntLvl];
    }

    #region Button Controller
    /// <summary>
    /// These handlers only set flags; FixedUpdate reads them through MoveProcess and turnProcess.
    /// </summary>
    public void DownBtnPressed()
    {
        down = true;
    }

    public void DownBtnReleased()
    {
        down = false;
    }

    public void UpBtnPressed()
    {
        up = true;
    }

    public void UpBtnReleased()
    {
        up = false;
    }

    public void ForwardBtnPressed()
    {
        forward = true;
    }

    public void ForwardBtnReleased()
    {
        forward = false;
    }

    public void BackWardBtnPressed()
    {
        back = true;
    }

    public void BackWardBtnReleased()
    {
        back = false;
    }

    public void LeftBtnPressed()
    {
        left = true;
    }

    public void LeftBtnReleased()
    {
        left = false;
    }

    public void RightBtnPressed()
    {
        right = true;
    }

    public void RightBtnReleased()
    {
        right = false;
    }
    #endregion



    void FixedUpdate()
    {
        

        // testVar mirrors the shared static flag on this instance.
        testVar = isInRange;

        if (isInRange)
        {
            if (_rocketButton)
            {
                _rocketButton.GetComponent<Animation>().enabled = true;
                _rocketButton.GetComponent<Animation>().Play();

           
            }
        }
        else
        {
            if (_rocketButton)
            {
                _rocketButton.GetComponent<Animation>().enabled = false;
                _rocketButton.GetComponent<Animation>().Stop();
                _rocketButton.transform.localScale = new Vector3(1, 1, 1);
          
              
                 
            }
        }

        // Dead zone of ±0.4. For example, 0.5 presses right and releases left, and 0.3 releases
        // both. Every branch writes both flags, so the stick overrides button presses for left,
        // right, forward and back on each step.
        if (Joystick.horizontalJoyStick_Movement >= 0.4f)
        {
            RightBtnPressed();
            LeftBtnReleased();
        }
        else if (Joystick.horizontalJoyStick_Movement <= -0.4f)
        {
            LeftBtnPressed();
            RightBtnReleased();
        }
        else
        {
            LeftBtnReleased();
            RightBtnReleased(); 
        }

        if (Joystick.verticalJoyStick_Movement >= 0.4f)
        {
            ForwardBtnPressed();
            BackWardBtnReleased(); 
        }
        else if (Joystick.verticalJoyStick_Movement <= -0.4f)
        {
            BackWardBtnPressed();
            ForwardBtnReleased();
        }
        else
        {
            BackWardBtnReleased();
            ForwardBtnReleased();  

        }

        // With no flag set, the body turns kinematic, so physics stops moving it while idle.
        if (!up && !down && !right && !left && !forward && !back)
        {
            Movable.GetComponent<Rigidbody>().isKinematic = true; 
        }
        else
        { 
            Movable.GetComponent<Rigidbody>().isKinematic = false;
        }

        MoveProcess();
        
        

        turnProcess();

        // Below this height counts as underwater. MoveProcess and turnProcess already ran this
        // step, so they act on the previous step's result.
        if (Movable.transform.position.y < -15.93089f)
        {
            underWater = true;
            _sharkAnim.enabled = true;


        }
        else
        {
            underWater = false;
            _sharkAnim.enabled = false;

        }



    }

    public void MoveProcess()
    {
      
        // Rising only works below the underwater height, and it also snaps _rocket to
        // _rocketTransform on each step.
        if (up)
            if (Movable.transform.position.y < -15.93089f)
            {
                Movable.transform.Translate(Vector3.up * UpSpeed * Time.fixedDeltaTime);

                _GamePlayManager.robotButton.SetActive(false);
                _rocket.transform.position = _rocketTransform.position;
                _rocket.transform.rotation = _rocketTransform.rotation; 
            }
        if (down)
        {
            Movable.transform.Translate(Vector3.down * DownSpeed * Time.fixedDeltaTime);
            _GamePlayManager.robotButton.SetActive(false);
        }
        // isBoost drives forward even with no input, but only underwater.
        if (forward || isBoost)
            if(underWater)
            Movable.transform.Translate(Vector3.forward * ForwardSpeed * Time.fixedDeltaTime);
        if (back)
            if (underWater)
                Movable.transform.Translate(Vector3.back * BackWardSpeed * Time.fixedDeltaTime);

    }

    /// <summary>
    /// Turns about the local Y axis at turnSpeed degrees per second, only while underwater.
    /// </summary>
    public void turnProcess()
    {
        if (left)
            if (underWater)
                Movable.transform.Rotate(new Vector3(0, -(turnSpeed) * Time.fixedDeltaTime, 0));
        if (right)
            if (underWater)
                Movable.transform.Rotate(new Vector3(0, (turnSpeed) * Time.fixedDeltaTime, 0));


    }

    /// <summary>
    /// Using Stay re-asserts the flag on every physics step while inside an InRange trigger.
    /// </summary>
    public void OnTriggerStay(Collider colinfo)
    {
        if (colinfo.CompareTag("InRange"))
        {
            isInRange = true;
        }
    }

    /// <summary>
    /// Leaving any InRange trigger clears the shared flag, even if another one still overlaps,
    /// until the next Stay sets it again.
    /// </summary>
    public void OnTriggerExit(Collider colinfo)
    {
        if (colinfo.CompareTag("InRange"))
        {
            isInRange = false;

            if (_rocketButton)
            {
                _rocketButton.GetComponent<Animation>().enabled = false;
                _rocketButton.GetComponent<Animation>().Play();
            }
            
        }

    }

    /// <summary>
    /// Boost(true) sets ForwardSpeed to 280, and Boost(false) restores the speed captured in Start,
    /// so any other change made in between is lost.
    /// </summary>
    public void Boost(bool status)
    {
        isBoost = status;

        if (status)
        {
            ForwardSpeed = 280; 
        }
        else
        {
            ForwardSpeed = defaultSpeed; 
        }
    }
    public void ApplyDamage(float damage)
    {
        // Damage is ignored once the level has failed or been completed.
        if (GameConstants.levelFailed || GameConstants.levelComplete)
        {

        }
        else
        {
            healthLeft -= damage;

            
            // Clamped at zero, so 10 health minus 25 damage leaves 0 and the reported fraction
            // never goes negative.
            if (healthLeft < 0)
            {
                healthLeft = 0;
            }

            GamePlayManager.instance.ConsumeSubmarineHealth(normalizeHealth());
        }
    }


    /// <summary>
    /// Fraction of the level's starting health left; for example, 30 of 120 gives 0.25.
    /// </summary>
    public float normalizeHealth()
    {
        return healthLeft / totalHealth[crntLvl];
    }
}
