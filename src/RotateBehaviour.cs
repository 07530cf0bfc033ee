/*
 * Spins this object by RotationAmount degrees per second on each axis.
 */
using UnityEngine;

public class RotateBehaviour : MonoBehaviour
{
	public Vector3 RotationAmount;

	void Start()
    {
		
	}
	
	void Update()
    {
        transform.Rotate(RotationAmount * Time.deltaTime);
	}
}
