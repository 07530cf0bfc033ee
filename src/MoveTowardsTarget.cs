using UnityEngine;

/// <summary>
/// Moves along a path, toward the current point, until a path marker turns it to the next one.
/// </summary>
public class MoveTowardsTarget : MonoBehaviour
{
    public Transform[] path;
    public float speed = 5f;
    int currentPoint;

    void Update()
    {
        Vector3 toTarget = path[currentPoint].position - transform.position;
        float step = speed * Time.deltaTime;
        if (toTarget.magnitude <= step)
            transform.position = path[currentPoint].position;
        else
            transform.position += toTarget.normalized * step;
    }

    public void TurnPath()
    {
        currentPoint = (currentPoint + 1) % path.Length;
    }
}
