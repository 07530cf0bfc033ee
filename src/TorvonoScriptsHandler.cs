/*
 * Routes transformation UI requests. It shows or hides transformation buttons, found by tag in two
 * button arrays or by enum value, and it locks a chosen button while hiding the button panel.
 * Shooting-control toggles go to the FighterUIHandler method that matches _CurrentTransformation,
 * and aircraft toggles go to AirCraftCarrierHandler. Awake activates _consoliAds.
 */
using UnityEngine;
using UnityEngine.UI;

public class TorvonoScriptsHandler : MonoBehaviour {

	public CurrentTransformation _CurrentTransformation;

	public enum CurrentTransformation {None, shark, bike, jet, bus, robot}

	public Button _robotBike, _robotJet, _robotShark;

	public Button bus;

	public Transform[] _transformationButtons, _transformationFlyingButtons;

	public Transform _transformButtonsParent;

	public LevelHandler _LevelHandler;

	public FighterUIHandler _FighterUIHandler;

	public AirCraftCarrierHandler _AirCraftCarrierHandler;

	public Transform _consoliAds;

    private void Awake()
    {
        _consoliAds.gameObject.SetActive(true);
    }
    /// <summary>
    /// Toggles every entry in _transformationButtons whose tag matches; if none match, nothing
    /// changes.
    /// </summary>
    public void EnableTransformationButton(string tag, bool status)
	{
		foreach (Transform button in _transformationButtons)
		{
			if (button.CompareTag(tag))
			{
				button.gameObject.SetActive(status);
			}
		}
	}

	/// <summary>
	/// The default of false both disables the button and hides the whole panel; passing true turns
	/// both back on.
	/// </summary>
	public void InteractableTransformationButton(GameObject selectedTransformation, bool status = false)
	{
		selectedTransformation.GetComponent<Button>().interactable = status;

		_transformButtonsParent.gameObject.SetActive(status);

	}

	/// <summary>
	/// Only bike, jet and shark map to a button; any other value does nothing.
	/// </summary>
	public void EnableTransformationButton(CurrentTransformation selectedTransformation, bool status)
	{
		if(selectedTransformation == CurrentTransformation.bike)
		{
			_robotBike.gameObject.SetActive(status);
		}
		else if(selectedTransformation == CurrentTransformation.jet)
		{
			_robotJet.gameObject.SetActive(status);
		}
		else if(selectedTransformation == CurrentTransformation.shark)
		{
			_robotShark.gameObject.SetActive(status);
		}
	}

	/// <summary>
	/// Same tag matching as EnableTransformationButton, but over _transformationFlyingButtons.
	/// </summary>
	public void EnableFlyingTransformationButton(string tag, bool status)
	{
		foreach(Transform button in _transformationFlyingButtons)
		{
			if (button.CompareTag(tag))
			{
				button.gameObject.SetActive(status);
			}
		}
	}

	/// <summary>
	/// Only jet, bike and robot have a branch; None, shark and bus do nothing.
	/// </summary>
	public void EnableShootingControsl(bool status)
	{
		if(_CurrentTransformation == CurrentTransformation.jet)
		_FighterUIHandler.EnableShootingControslJet(status);

		else if(_CurrentTransformation == CurrentTransformation.bike)
		_FighterUIHandler.EnableShootingControslBike(status);

		else if(_CurrentTransformation == CurrentTransformation.robot)
		_FighterUIHandler.EnableShootingControslRobot(status);
	}

	/// <summary>
	/// Unlike the GameObject overload, this always locks the button and hides the panel, with no
	/// status argument.
	/// </summary>
	public void InteractableTransformationButton(Button selectedTransformation)
	{
		selectedTransformation.interactable = false;
		_transformButtonsParent.gameObject.SetActive(false);

	}

	public void EnableAirCraft(bool status)
	{
		_AirCraftCarrierHandler.EnableAirCraft(status);
	}


}
