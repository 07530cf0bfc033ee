// Stand-in for the bike kit and its camera scripts: the bike camera follows its target.
using UnityEngine;

public class BikeCamera : MonoBehaviour
{
    public Transform target;
    public Vector3 offset = new Vector3(0, 3, -6);

    public void StartCam() => LateUpdate();

    void LateUpdate()
    {
        if (target)
            transform.position = target.position + target.rotation * offset;
    }
}

public class BikeControl : MonoBehaviour
{
}

public class ShakeCamera : MonoBehaviour
{
}
