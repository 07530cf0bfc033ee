using UnityEngine;

public class DeadTime : MonoBehaviour {
    public float LifeTime = 3f;

    // Use this for initialization
    void Start()
    {
        // Removes the whole object LifeTime seconds after Start, 3 by default.
        Destroy(gameObject, LifeTime);
    }

}
