// The example host: does Unity's part for the GamePlay scene. It reads the player's commands from
// standard input, one a line, runs the frames and prints the engine stand-in's report of the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using CnControls;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // The scene must be registered before the first load. Every report from Engine is written
        // as a console line.
        Engine.Register("GamePlay", GamePlayScene.Build);
        Engine.Report = Console.WriteLine;
        string line;
        // Reads until standard input ends.
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped.
            if (words.Length == 0 || words[0].StartsWith("#"))
                continue;
            // A failing command prints its error, and the loop goes on with the next line.
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + line + ": " + e.Message);
            }
        }
    }

    /// <summary>
    /// Uses the invariant culture, so 0.5 parses the same under any locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "level":
                GamePlayScene.LoadLevel(int.Parse(words[1]));
                break;
            case "menu":
                // Both flags are cleared before the reload, unlike level, which sets PlayLevel.
                GameConstants.PlayLevel = GameConstants.TakeToSs = false;
                Engine.Load("GamePlay");
                break;
            case "press":
                Press(words[1], words.Length > 2 ? words[2] : null);
                break;
            case "axis":
                CnInputManager.SetAxis(words[1], Number(words[2]));
                break;
            case "joystick":
                // Takes the first SimpleJoystick found. With none on screen the cast gives null
                // and the assignment throws, which Main reports.
                var stick = (SimpleJoystick)UnityEngine.Object.FindObjectOfType(typeof(SimpleJoystick));
                stick.horizontalJoyStick_Movement = Number(words[1]);
                stick.verticalJoyStick_Movement = Number(words[2]);
                break;
            case "water":
                ((GamePlayManager)UnityEngine.Object.FindObjectOfType(typeof(GamePlayManager))).isSharkUnderWater = words[1] == "on";
                break;
            case "wait":
                Engine.Run(Number(words[1]));
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    /// <summary>The buttons whose interactable the code sets, by the method that their click calls.</summary>
    static readonly Dictionary<string, string> Buttons = new Dictionary<string, string>
    {
        ["GpUiManager.rocketFireButtonPressed"] = "rocketLauncherButton",
        ["GpUiManager.SwitchRobotModePressed"] = "robotButton",
        ["GpUiManager.SwitchTorvonoRobotModePressed"] = "robotButton",
        ["GpUiManager.SwitchJetModePressed"] = "bikeButton",
        ["GpUiManager.SwitchTorvonoJetModePressed"] = "jetButton",
        ["GpUiManager.FlyingCarPressed"] = "flyingcarActiveButton",
        ["TorvonoSharkButtonLockHandler.SwitchSharkTransformationPressed"] = "submarineButton",
        ["GamePlayManager.ConverT_Robo_Car"] = "RobotToCarButton",
        ["GamePlayManager.ConverT_Robo_Bus"] = "RobotToBusButton"
    };

    /// <summary>A UI button's click: the public method on the scene's active component of that type, unless its button is locked or hidden.</summary>
    static void Press(string button, string value)
    {
        // The command word must be Type.Method, such as GpUiManager.rocketFireButtonPressed. The
        // type is looked up in the assembly that holds GameManager.
        string[] parts = button.Split('.');
        Type type = parts.Length == 2 ? typeof(GameManager).Assembly.GetType(parts[0]) : null;
        UnityEngine.Object target = type == null ? null : UnityEngine.Object.FindObjectOfType(type);
        MethodInfo method = type?.GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance);
        if (target == null || method == null)
        {
            Console.WriteLine("no such button on screen: " + button);
            return;
        }
        // Only methods listed in Buttons are gated. The press is refused unless that button is
        // active in the hierarchy and interactable.
        if (Buttons.TryGetValue(button, out string name) && !(GamePlayScene.Obj(name).activeInHierarchy && GamePlayScene.Get<Button>(name).interactable))
        {
            Console.WriteLine("button locked: " + button);
            return;
        }
        // A one-parameter method gets the optional value converted to its type, so "press
        // MiniGun_FireScript_Handler.fireButton_State true" passes true. A method with no
        // parameters gets no arguments, and one with more fails in Invoke and is reported by Main.
        Type parameter = method.GetParameters().Length == 1 ? method.GetParameters()[0].ParameterType : null;
        method.Invoke(target, parameter == null ? null : new[] { Convert.ChangeType(value, parameter, CultureInfo.InvariantCulture) });
    }

    static void Show()
    {
        var ui = (GpUiManager)UnityEngine.Object.FindObjectOfType(typeof(GpUiManager));
        var form = (TorvonoScriptsHandler)UnityEngine.Object.FindObjectOfType(typeof(TorvonoScriptsHandler));
        if (ui == null)
        {
            Console.WriteLine("show: no gameplay on screen");
            return;
        }
        // Fill amounts print with three decimals, and coins come from PlayerPrefs under
        // MyPlayerPrefs.coins.
        Console.WriteLine("show: timer " + ui.timerFiller.fillAmount.ToString("F3") + ", stamina " + ui.staminaFiller.fillAmount.ToString("F3")
            + ", health " + ui.healthBarFiller.fillAmount.ToString("F3") + ", kills " + ui.criminalCount.text
            + ", coins " + PlayerPrefs.GetInt(MyPlayerPrefs.coins) + ", form " + form._CurrentTransformation);
    }
}
