/*
 * Its only effect is to make Unity add a PlayerManager to the same object.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerManager))]
public class Plane_Player : MonoBehaviour {
	private void Start() {
	}

	private void Update() {
	}
}
