using UnityEngine;

public class LookAtCameraBehaviour : MonoBehaviour {

	void Start() {
		
	}
	
	void Update() {
		// Camera.main is null while no enabled camera is tagged MainCamera, so that frame is skipped.
		if (Camera.main == null) {
			return;
		}
		// Keeping its own y turns the object only around the vertical axis.
		transform.LookAt(new Vector3(Camera.main.transform.position.x, transform.position.y, Camera.main.transform.position.z));
	}
}
