/*
 * Manages the level opening. Enabling it raises ShowLevelObjective and activates the real
 * criminals. The PoliceStationHandling coroutine swaps the cut-scene camera and the dummy
 * criminals and officers for the real ones, with exceptions for levels 12 and 13.
 */
using UnityEngine;
using System.Collections;

public class HiestHandler : MonoBehaviour
{
    public GameObject cutSceneCam;
    public GameObject dummyCriminals;
    public GameObject realCriminals;
    public float delayTime;


    public bool isDualLevel;
    public GameObject dummyOfficers;
    public GameObject realOfficers;
    public GameObject pickingPosition;

    public Animation OfficerToDie;

    public delegate void ShowObjective();
    public static event ShowObjective ShowLevelObjective;

    void OnEnable()
    {
        if (ShowLevelObjective != null)
        {
            ShowLevelObjective();
        }

        realCriminals.SetActive(true);
    }

    IEnumerator PoliceStationHandling()
    {
        SetSound(true);
        realCriminals.SetActive(true);

        // On dual levels other than 12 and 13, the officer's "GotShot" clip plays before the swap.
        if (isDualLevel && GameConstants.currentLevel != 12 && GameConstants.currentLevel != 13)
        {
            OfficerToDie.Play("GotShot");
        }

        // A zero wait still yields, so the swap below happens on a later frame.
        yield return new WaitForSeconds(0f);

        cutSceneCam.SetActive(false);
        dummyCriminals.SetActive(false);
        realCriminals.SetActive(true);
        SetSound(false);
        if (ShowLevelObjective != null)
        {
            ShowLevelObjective();
        }

        if (isDualLevel)
        {
            // On level 12 the dummy officers stay active alongside the real ones.
            if(GameConstants.currentLevel != 12)
            dummyOfficers.SetActive(false);

            realOfficers.SetActive(true);
        }
    }

    void SetSound(bool check)
    {
    }

    public void ShowPickingPosition()
    {
        pickingPosition.SetActive(true);
    }
}
