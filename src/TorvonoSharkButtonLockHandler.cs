/*
 * Shark transformation button. It deactivates its own object from the shark target level onward.
 * When pressed, it raises the submarine-mode event if the shark is underwater and otherwise shows
 * a jump-into-water dialog.
 */
using UnityEngine;

public class TorvonoSharkButtonLockHandler : MonoBehaviour {

	public delegate void SwitchToSubmarineMode();
	public static event SwitchToSubmarineMode OnSwitchToSubmarineMode;

	public GamePlayManager _GamePlayManager;

	public Transform _jumpintowaterDialog;


	void Awake()
	{
		var targetLevel = _GamePlayManager.levelHandler.levelModel.sharkTransformationTargetLevel;
		var curLevel = GameConstants.currentLevel;
		if (curLevel >= targetLevel)
		{
			gameObject.SetActive(false);
		}
	}
	public void SwitchSharkTransformationPressed()
	{
		if (_GamePlayManager.isSharkUnderWater)
		{
			// The ?. operator skips the call when no handler is subscribed.
			OnSwitchToSubmarineMode?.Invoke();
		}
		else
		{
			_jumpintowaterDialog.gameObject.SetActive(true);
		}
	}
}
