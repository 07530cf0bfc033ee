// Stand-in for the Unity engine's media components: animations, sound, materials, renderers, cameras
// and the legacy GUIText. Nothing is drawn or heard; sounds and texts go to the engine's report.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public float speed = 1f;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;
        public AnimationClip clip;

        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState state) ? state : null;

        /// <summary>Adds a clip by name; the first one added is the default clip.</summary>
        public void AddClip(AnimationClip clip, string newName)
        {
            clip.name = newName;
            states[newName] = new AnimationState();
            if (this.clip == null)
                this.clip = clip;
        }

        public bool Play() => clip != null && Play(clip.name);

        /// <summary>
        /// Returns true for any name, even one never added with AddClip, and only records it as
        /// playing; Unity's Animation.Play returns false when the animation cannot be played.
        /// </summary>
        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }

        public void Stop() => playing = null;

        public bool IsPlaying(string name) => playing == name;
    }

    public class Animator : Behaviour
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Log("sound " + name);
        }

        public void Stop()
        {
            if (isPlaying)
                Engine.Log("sound " + name + " stopped");
            isPlaying = false;
        }

        /// <summary>
        /// Only writes a report line with the clip's name and the point; Unity plays the clip from
        /// a temporary object it creates at that position.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Engine.Log("sound " + clip.name + " at " + position);
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Texture mainTexture;

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;

        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 value) ? value : Vector2.zero;
    }

    public class Renderer : Component
    {
        Material[] own;
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];

        /// <summary>This renderer's own copies of its shared materials, made on first use.</summary>
        public Material[] materials => own ?? (own = sharedMaterials.Select(m => new Material(m)).ToArray());
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main => Engine.Components().OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera"));
    }

    public class GUIText : Behaviour
    {
        string shown;
        public Vector2 pixelOffset;

        public string text
        {
            get { return shown; }
            set
            {
                shown = value;
                Engine.Log(name + " text \"" + value + "\"");
            }
        }
    }
}
