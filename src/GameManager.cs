/*
 * Chooses one of three scene setups when the scene loads: level selection, gameplay or main menu.
 * The choice comes from static flags in GameConstants, and each path clears the flags it used. For
 * gameplay, the level number picks a bus, car or robot rig. Then the shared environment and
 * managers are enabled, and CutsceneControls hides all UI for a per-level delay before turning on
 * that level's controls and cameras. The static gameManager field gives other scripts access to
 * the instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public GameObject mainMenu;
    public GameObject[] ssDetails;
    public GameObject levelHandler;
    public GameObject gpManager;
    public GameObject gpUiManager;
    public GameObject Environment;
    public GameObject EnvironmentTorvono;
    public GameObject character;
    public GameObject npcManager;
    public GameObject mainCam;
    public GameObject robotControls;
    public bl_MiniMap bl_MiniMaphandler;
    public GameObject jetControls;
    public GameObject convertToJetButton;
    public GameObject bike;
    public GameObject bikecam;
    public GameObject AllUiControls;
    public GameObject robot;

    public GameObject RCC_bus;
    public GameObject RCC_Canvas;
    public GameObject RCC_Cam;
    public GameObject RCC_Car;
    public GameObject bus_conversion_btn;
    public GameObject car_conversion_btn;
    public GameObject RCC_Cam2;


    public bool isSpawnToCar = false;
    bool bannerNotVisible;

    /// <summary>
    /// Assigned in Awake, so it holds whichever GameManager woke most recently.
    /// </summary>
    public static GameManager gameManager;
    public GameObject Conversion_btn;
    public GameObject dailyAwardDialogue;

    void Awake()
    {
        gameManager = this;
        // TakeToSs is checked first and wins even if PlayLevel is also set; for example, TakeToSs
        // false, PlayLevel true and takeToMm true falls through to SetMm.
        if (GameConstants.TakeToSs)
        {
            SetLevelSelection();
        }
        else if (GameConstants.PlayLevel && !GameConstants.takeToMm)
        {
            SetGame();
        }
        else
        {
            SetMm();
        }
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void SetLevelSelection()
    {
        ConsoliGSSUtills.logScreen(ConsoliAds.Instance.productName + " Back To Level Selection Screen.");
        ConsoliGSSUtills.showBanner();
        // PlayLevel, TakeToSs and takeToMm are all reset here, so the next load of this scene goes
        // to the main menu unless a flag is set again.
        GameConstants.PlayLevel = false;
        SoundManager.instance.SetSelectionScreenMusic(true);
        GameConstants.TakeToSs = false;
        GameConstants.takeToMm = false;
        // Turns on every entry of ssDetails; an empty array leaves nothing shown.
        for (int i = 0; i < ssDetails.Length; i++)
        {
            ssDetails[i].SetActive(true);
        }
    }

    void SetGame()
    {
        // Levels 3, 4 and 7 use the bus rig, and levels 0, 1, 2 and 8 use the car. Every other
        // number, including 5, 6 and values outside these lists, keeps the robot. Each branch
        // clears PlayLevel so a later reload returns to the menu.
        if (GameConstants.currentLevel == 3 || GameConstants.currentLevel == 4 || GameConstants.currentLevel == 7)
        {
            GameConstants.PlayLevel = false;
            RCC_bus.SetActive(true);
            RCC_Cam.SetActive(true);
            // The minimap follows whichever vehicle is active, here the bus.
            bl_MiniMaphandler.m_Target = RCC_bus;
            mainCam.SetActive(false);
            // StartCoroutine runs CutsceneControls up to its first yield before returning, so
            // AllUiControls is already hidden when the lines below run.
            StartCoroutine(CutsceneControls());
            robotControls.SetActive(false);
            robot.SetActive(false);
            RCC_Canvas.SetActive(true);
            bus_conversion_btn.SetActive(true);
        }
        else if (GameConstants.currentLevel == 0 || GameConstants.currentLevel == 1 || GameConstants.currentLevel == 2 || GameConstants.currentLevel == 8)
        {
            GameConstants.PlayLevel = false;
            mainCam.SetActive(false);
            StartCoroutine(CutsceneControls());
            RCC_Car.SetActive(true);
            robot.SetActive(false);
            car_conversion_btn.SetActive(true);
            bl_MiniMaphandler.m_Target = RCC_Car;
        }
        else
        {
            GameConstants.PlayLevel = false;
            robot.SetActive(true);
            StartCoroutine(CutsceneControls());
        }
        // These run for every level after the vehicle choice, so the world, NPCs and gameplay
        // managers are live whichever rig was picked.
        Environment.SetActive(true);
        EnvironmentTorvono.SetActive(true);
        levelHandler.SetActive(true);
        npcManager.SetActive(true);
        gpUiManager.SetActive(true);
        gpManager.SetActive(true);
    }

    void SetMm()
    {
        ConsoliGSSUtills.logScreen(ConsoliAds.Instance.productName + " Back To Main Menu.");

        // When gameJustStarted is already true, the banner and showAd(1) both run. Otherwise the
        // flag is set and only the banner is shown, so the ad waits until a later arrival at the
        // menu.
        if (GameConstants.gameJustStarted)
        {
            ConsoliGSSUtills.showBanner();
            ShowBackToHomeAd();
        }
        else
        {
            GameConstants.gameJustStarted = true;
            StartCoroutine(ShowBanner());
        }
        // Cleared so that Awake's takeToMm check is not left set for the next load.
        GameConstants.takeToMm = false;
        mainMenu.SetActive(true);
    }

    IEnumerator ShowBanner()
    {
        ConsoliGSSUtills.showBanner();
        yield return new WaitForSeconds(0.5f);
    }

    void HideBanner()
    {
        bannerNotVisible = true;
    }

    void ShowBackToHomeAd()
    {
        ConsoliGSSUtills.showAd(1);
    }

    /// <summary>
    /// Each level from 0 to 8 matches exactly one block, so the ifs act as a switch. The block
    /// hides AllUiControls, waits, re-enables it and then sets cameras and control canvases. Waits
    /// are 8 s for levels 0–3, 3 s for 4, 1 s for 5 and 6, and 2 s for 7 and 8. Any other level
    /// number ends without changing anything.
    /// </summary>
    IEnumerator CutsceneControls()
    {

        if (GameConstants.currentLevel == 0)
        {
            // Level 0 also turns the robot off after the wait, on top of what SetGame already did.
            AllUiControls.SetActive(false);
            yield return new WaitForSeconds(8f);
            AllUiControls.SetActive(true);
            robotControls.SetActive(false);
            RCC_Cam2.SetActive(true);
            robot.SetActive(false);
            RCC_Canvas.SetActive(true);
        }

        if (GameConstants.currentLevel == 1)
        {
            AllUiControls.SetActive(false);
            yield return new WaitForSeconds(8f);
            AllUiControls.SetActive(true);
            robotControls.SetActive(false);
            RCC_Cam2.SetActive(true);
            RCC_Canvas.SetActive(true);
        }

        if (GameConstants.currentLevel == 2)
        {
            AllUiControls.SetActive(false);
            yield return new WaitForSeconds(8f);
            AllUiControls.SetActive(true);
            robotControls.SetActive(false);
            RCC_Cam2.SetActive(true);
            RCC_Canvas.SetActive(true);
            robotControls.SetActive(false);
        }

        if (GameConstants.currentLevel == 3)
        {
            AllUiControls.SetActive(false);
            yield return new WaitForSeconds(8f);
            AllUiControls.SetActive(true);
            mainCam.SetActive(false);
            robotControls.SetActive(false);
        }

        if (GameConstants.currentLevel == 4)
        {
            AllUiControls.SetActive(false);
            yield return new WaitForSeconds(3f);
            AllUiControls.SetActive(true);
            mainCam.SetActive(false);
            robotControls.SetActive(false);
        }

        if (GameConstants.currentLevel == 5)
        {
            AllUiControls.SetActive(false);
            yield return new WaitForSeconds(1f);
            AllUiControls.SetActive(true);
            // Levels 5 and 6 are the robot levels, so the main camera and robot controls come back
            // instead of the vehicle camera.
            mainCam.SetActive(true);
            robotControls.SetActive(true);
        }

        if (GameConstants.currentLevel == 6)
        {
            AllUiControls.SetActive(false);
            yield return new WaitForSeconds(1f);
            AllUiControls.SetActive(true);
            mainCam.SetActive(true);
            robotControls.SetActive(true);
        }

        if (GameConstants.currentLevel == 7)
        {
            AllUiControls.SetActive(false);
            yield return new WaitForSeconds(2f);
            AllUiControls.SetActive(true);
            mainCam.SetActive(false);
            robotControls.SetActive(false);
        }

        if (GameConstants.currentLevel == 8)
        {
            AllUiControls.SetActive(false);
            yield return new WaitForSeconds(2f);
            AllUiControls.SetActive(true);
            robotControls.SetActive(false);
            RCC_Canvas.SetActive(true);
            RCC_Cam2.SetActive(true);
            robotControls.SetActive(false);
        }
    }
    /// <summary>
    /// Turns on the second child of character, then after 11 s shows the bike and its camera and
    /// points the camera at the bike.
    /// </summary>
    IEnumerator BikeActive()
    {
        character.transform.GetChild(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(11);
        bike.SetActive(true);
        bikecam.SetActive(true);
        bikecam.GetComponent<BikeCamera>().target = bike.transform;
    }
}
