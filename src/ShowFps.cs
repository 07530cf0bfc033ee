/// <summary>
/// Measures the frame rate over windows of real time of one second or more, and shows it with the
/// frame time and a running average in a hidden GUIText object that it creates when the first
/// window ends; Start resets the counters, Update counts frames and refreshes the text once per
/// window, and OnDisable destroys the created object.
/// </summary>
[System.Serializable]
[UnityEngine.ExecuteInEditMode]
public class ShowFps : UnityEngine.MonoBehaviour
{
    private UnityEngine.GUIText gui;

    private float updateInterval;

    private double lastInterval;

    private int frames;

    private int framesavtick;

    private float framesav;

    public ShowFps()
    {
        this.updateInterval = 1f;
    }

    public virtual void Start()
    {
        this.lastInterval = UnityEngine.Time.realtimeSinceStartup;
        this.frames = 0;
        this.framesav = 0;
        // A value of -1 stops the screen from dimming while this runs.
        UnityEngine.Screen.sleepTimeout = -1;
    }

    public virtual void OnDisable()
    {
        if (this.gui)
        {
            // Destroy is not allowed in edit mode, so it destroys the object at once; the next
            // window creates it again.
            UnityEngine.Object.DestroyImmediate(this.gui.gameObject);
        }
    }

    public virtual void Update()
    {
        this.frames++;
        float now = UnityEngine.Time.realtimeSinceStartup;
        if (now > this.lastInterval + this.updateInterval)
        {
            if (!this.gui)
            {
                UnityEngine.GameObject go = new UnityEngine.GameObject("FPS Display", new System.Type[] { typeof(UnityEngine.GUIText) });
                go.hideFlags = UnityEngine.HideFlags.HideAndDontSave;
                go.transform.position = new UnityEngine.Vector3(0, 0, 0);
                this.gui = go.GetComponent<UnityEngine.GUIText>();
                // This puts the text at half the screen width and 50 pixels up.
                this.gui.pixelOffset = new UnityEngine.Vector2(UnityEngine.Screen.width - UnityEngine.Screen.width * 0.5f, 50);
            }
            // For example, 45 frames over 1.5 s give 30 FPS, and the next line gives 33.3 ms; Max
            // keeps it from dividing by zero.
            float fps = (float)(this.frames / (now - this.lastInterval));
            float ms = 1000.0f / UnityEngine.Mathf.Max(fps, 0.00001f);
            this.framesavtick++;
            this.framesav = this.framesav + fps;
            // This averages the FPS of each window, not of each frame, so long and short windows
            // count the same.
            float framerateAve = this.framesav / this.framesavtick;
            this.gui.text = ms.ToString("f1") + "ms " + fps.ToString("f2") + "FPS     AvgFps : " + framerateAve.ToString("f2");
            this.frames = 0;
            this.lastInterval = now;
        }
    }

    public virtual void Main()
    { }
}
