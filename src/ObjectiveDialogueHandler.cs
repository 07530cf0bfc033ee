using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level objective dialogue: shows the objective and gives the controls back on OK.
/// </summary>
public class ObjectiveDialogueHandler : MonoBehaviour
{
    public Text objectiveText;

    public delegate void ControlsShown(GameObject dialogueReference);
    public static event ControlsShown ShowControls;

    public void SetObjectiveText(string text)
    {
        objectiveText.text = text;
    }

    public void OkClicked()
    {
        if (ShowControls != null)
            ShowControls(gameObject);
    }
}
