// Stand-in for the hero controller package: walking from the CN axes, flight, the weapon stance and
// the pick-up animation, with the animation events the hero's scripts listen for.
using System.Collections;
using CnControls;
using UnityEngine;

public class HeroCtrl : MonoBehaviour
{
    public delegate void FlyingStopped();
    public static event FlyingStopped RobotFlyingStopped;

    public float h, v;
    public bool doFly, doCombat;
    public float walkSpeed = 5f;
    public float pickUpTime = 1f;
    public bool weaponDrawn, pickingUp, carrying;
    bool flying, lastCombat;

    void Update()
    {
        h = CnInputManager.GetAxis("Horizontal");
        v = CnInputManager.GetAxis("Vertical");
        transform.Translate(new Vector3(h, 0, v) * walkSpeed * Time.deltaTime);
        if (doCombat && !lastCombat)
            weaponDrawn = !weaponDrawn;
        lastCombat = doCombat;
    }

    /// <summary>True while flying.</summary>
    public bool PlayerState() => flying;

    public void StartFlying()
    {
        flying = true;
        SendMessage("SetFlyParticles", true);
    }

    public void StopFlying()
    {
        if (!flying)
            return;
        flying = false;
        SendMessage("SetFlyParticles", false);
        SendMessage("HandleLandingEffect");
        if (RobotFlyingStopped != null)
            RobotFlyingStopped();
    }

    public void PickUpPerson() => StartCoroutine(PickUp());

    IEnumerator PickUp()
    {
        SetPickUpAnimValue(true);
        yield return new WaitForSeconds(pickUpTime);
        SendMessage("HasPickedUp");
        SendMessage("pickupAnimHandler");
    }

    public void SetPickUpAnimValue(bool value) => pickingUp = value;

    /// <summary>Swaps to the animator that carries the person.</summary>
    public void ChangeAnimator() => carrying = true;
}

public class HeroCamera : MonoBehaviour
{
    public float minAngleY = -40f, maxAngleY = 80f;
}
