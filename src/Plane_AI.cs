/*
 * Its only effect is to make Unity add an AIController to the same object.
 */
using UnityEngine;

[RequireComponent(typeof(AIController))]
public class Plane_AI : MonoBehaviour {
	private void Start() {
	}
}
