using UnityEngine;

public class LookAtCameraBehaviour : MonoBehaviour {

	void Start() {
		
	}
	
	void Update() {
		// Camera.current can be null outside rendering, so that frame is skipped.
		if (Camera.current == null) {
			return;
		}
		// Keeping its own y turns the object only around the vertical axis.
		transform.LookAt(new Vector3(Camera.current.transform.position.x, transform.position.y, Camera.current.transform.position.z));
	}
}
