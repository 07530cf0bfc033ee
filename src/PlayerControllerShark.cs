/*
 * Button-driven firing: each button runs the matching WeaponController fire call and stores the
 * pressed state, and Update launches this object's weapon every frame that state holds.
 */
using UnityEngine;

public class PlayerControllerShark : MonoBehaviour 
	{
	public bool Active = true;
	private WeaponController weaponhandler;
	private bool shouldShoot;

	void Start () 
		{
		weaponhandler = (WeaponController)GetComponent(typeof(WeaponController));
		}
	void Update()
		{
		Controller();
		}
	void Controller()
		{
		// WeaponController is looked up once in Start and never null-checked here.
		if(shouldShoot)
			{
			weaponhandler.LaunchWeapon();
			}
		}
	public void Fire (bool should)
		{
		}
	public void SwitchCamera ()
		{
		}
		public void RocketButton (bool should)
		{
			weaponhandler.RocketFire();
			shouldShoot = should;
		}
		public void BulletButton (bool should)
		{
			weaponhandler.BulletFire();
			shouldShoot = should;
		}
	}
