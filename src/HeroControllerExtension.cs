/*
 * Holds the hero's health and reports it as a 0 to 1 ratio through the static NormalizedHealthLeft
 * event whenever damage or healing changes it. Its other public methods show the weapons, toggle
 * the fly particles, call the HeroCtrl pick-up methods, or raise the pick-up, switch-person and
 * landing events.
 */
using UnityEngine;

public class HeroControllerExtension : MonoBehaviour
{
    public float healthLeft;
    public float totalHealth;

    public GameObject miniGun;
    public GameObject miniGun2;
    public GameObject rocketLauncher;
    public GameObject[] flyParticles;
    public AudioSource metalSound;

    public delegate void NormalizedHealth(float value);
    public static event NormalizedHealth NormalizedHealthLeft;

    public delegate void PickedUpPerson();
    public static event PickedUpPerson HasPickedUpPerson;

    public delegate void SwitchPerson();
    public static event SwitchPerson SwitchPersons;

    public delegate void LandingEffect();
    public static event LandingEffect OnLandingEffect;


    void OnEnable()
    {
        // Doubling both values keeps the ratio unchanged while absorbing twice the damage. For
        // example, 100/100 becomes 200/200, and a 50 hit then leaves 0.75 instead of 0.5.
        if (PlayerPrefs.GetInt(MyPlayerPrefs.doubleHealth, 0) == 1)
        {
            healthLeft *= 2;
            totalHealth *= 2;
        }
    }
    public void ApplyDamage(float damage)
    {
        // Damage is ignored after the level has ended, so the health bar stops changing once the
        // result is shown.
        if (!GameConstants.levelFailed && !GameConstants.levelComplete)
        {
            healthLeft -= damage;
            if (healthLeft < 0)
                healthLeft = 0;
            float normalizedHealth = normalizeHealth();
            if (NormalizedHealthLeft != null)
                NormalizedHealthLeft(normalizedHealth);
            metalSound.Play();
        }
    }

    float normalizeHealth()
    {
        // Divides by totalHealth, so totalHealth must be non-zero.
        return (healthLeft / totalHealth);
    }

    /// <summary>
    /// Needs a HeroCtrl on the same GameObject and clears the pick-up animation value before asking
    /// it to change the animator.
    /// </summary>
    public void pickupAnimHandler()
    {
        gameObject.GetComponent<HeroCtrl>().SetPickUpAnimValue(false);
        gameObject.GetComponent<HeroCtrl>().ChangeAnimator();
    }

    public void ShowWeaponary()
    {
        miniGun.SetActive(true);
        miniGun2.SetActive(true);
        rocketLauncher.SetActive(true);
    }

    public void HasPickedUp()
    {
        if (HasPickedUpPerson != null)
            HasPickedUpPerson();
    }

    public void SwitchPersonInHand()
    {
        if (SwitchPersons != null)
            SwitchPersons();
    }

    public void SetFlyParticles(bool check)
    {
        for (int i = 0; i < flyParticles.Length; i++)
        {
            flyParticles[i].SetActive(check);
        }
    }

    public void AddHealth(float amount)
    {
        // Healing is capped at totalHealth, so 180 of 200 plus 50 gives 200, a ratio of 1. Unlike
        // ApplyDamage, it is not blocked after the level ends.
        if ((healthLeft + amount) > totalHealth)
        {
            healthLeft = totalHealth;
        }
        else
        {
            healthLeft += amount;
        }
        float normalizedHealth = normalizeHealth();
        if (NormalizedHealthLeft != null)
            NormalizedHealthLeft(normalizedHealth);
    }

    public void HandleLandingEffect()
    {
        if (OnLandingEffect != null)
            OnLandingEffect();
    }
}
