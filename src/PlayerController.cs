/*
 * Each frame, feeds virtual-joystick axes to the FlightSystem and sets speed to 150 while the game
 * manager's boost flag is on, or 5 otherwise. The weapon buttons call the weapon handler and set a
 * flag that makes every later frame launch the current weapon. SwitchCamera passes the request to
 * the first FlightView in the scene.
 */
using CnControls;
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(FlightSystem))]
public class PlayerController : MonoBehaviour
{
    private FlightSystem flight;
    private FlightView View;
    public bool Active = true;
    private WeaponController weaponhandler;
    private bool shouldShoot;
    // Use this for initialization
    void Start()
    {

        flight = GetComponent<FlightSystem>();
        // Uses the first FlightView found in the scene, and SwitchCamera calls it without a null
        // check.
        View = (FlightView)FindObjectOfType(typeof(FlightView));
        weaponhandler = GetComponent<WeaponController>();

    }

    // Update is called once per frame
    void Update()
    {

        if (!flight || !Active)
            return;

        Controller();

    }

    void Controller()
    {
        flight.SimpleControl = true;
        // The vertical axis is negated for pitch here but passed unnegated to SpeedUp below.
        flight.AxisControl(new Vector2(CnInputManager.GetAxis("PlaneHorizontal"), -CnInputManager.GetAxis("PlaneVertical")));
        flight.DirectVelocity = false;
        flight.TurnControl(CnInputManager.GetAxis("PlaneHorizontal"));
        flight.SpeedUp(CnInputManager.GetAxis("PlaneVertical"));
        // The Speed written here replaces whatever SpeedUp set, so only the boost flag gives a
        // value other than 5.
        if (CnInputManager.GetAxis("PlaneVertical") == 0 && !GamePlayManager.isBoost)
        {
            gameObject.GetComponent<FlightSystem>().Speed = 5;
           
        }
        else if(GamePlayManager.isBoost)
        {
            gameObject.GetComponent<FlightSystem>().Speed = 150;
            }
        else {
            gameObject.GetComponent<FlightSystem>().Speed = 5;
          }
        if (shouldShoot)
        {
            flight.WeaponControl.LaunchWeapon();
        }
       
    }
    public void Fire(bool should)
    {
    }
         


    public void SwitchCamera()
    {
        View.SwitchCameras();
    }

	public void RocketButton(bool should)
	{
		weaponhandler.RocketFire();
        // The flag stays set until a later call passes false, and until then Controller launches
        // the weapon every frame.
        shouldShoot = should;
    }
    public void BulletButton(bool should)
    {
        weaponhandler.BulletFire();
        shouldShoot = should;
    }


}
