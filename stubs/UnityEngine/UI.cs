// Stand-in for the Unity engine's UI (UnityEngine.UI), post-processing (UnityEngine.PostProcessing)
// and event-system (UnityEngine.EventSystems) types that the scripts use. Texts go to the engine's report.
namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Image : Behaviour
    {
        float fill = 1f;

        public float fillAmount
        {
            get { return fill; }
            set { fill = value < 0 ? 0 : value > 1 ? 1 : value; }
        }
    }

    public class Text : Behaviour
    {
        string shown;

        public string text
        {
            get { return shown; }
            set
            {
                shown = value;
                // Unlike Unity, every text set here is also written to the report.
                Engine.Log(name + " text \"" + value + "\"");
            }
        }
    }
}

namespace UnityEngine.PostProcessing
{
    public class ChromaticAberrationModel
    {
        public bool enabled;
    }

    public class PostProcessingProfile : Object
    {
        public ChromaticAberrationModel chromaticAberration = new ChromaticAberrationModel();
    }

    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }
}
