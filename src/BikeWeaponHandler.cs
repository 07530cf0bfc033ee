/*
 * Routes rocket and bullet button input to weapons: each button call runs the WeaponController's
 * RocketFire or BulletFire and stores the pressed state, and Update launches through
 * FlightSystem's weapon control every frame that state is true.
 */
using UnityEngine;

[RequireComponent(typeof(FlightSystem))]
public class BikeWeaponHandler : MonoBehaviour 
	{
	public bool Active = true;
	private FlightSystem flight;
	private FlightView View;
	private WeaponController weaponhandler;
	private bool shouldShoot;

	void Start () 
		{
		flight = (FlightSystem)GetComponent(typeof (FlightSystem));
		View = (FlightView)GameObject.FindObjectOfType(typeof(FlightView));
		weaponhandler = (WeaponController)GetComponent(typeof(WeaponController));
		}
	void Update()
		{
		Controller();
		}
	void Controller()
		{
		if(shouldShoot)
			{
			flight.WeaponControl.LaunchWeapon();
			}
		}
		public void RocketButton (bool should)
		{
			weaponhandler.RocketFire();
			// Launching repeats every frame until a later call passes false.
			shouldShoot = should;
		}
		public void BulletButton (bool should)
		{
			weaponhandler.BulletFire();
			shouldShoot = should;
		}
	}
