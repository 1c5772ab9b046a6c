/*
 * At Start, places the object at the camera's bottom-left screen corner and keeps its own z.
 */
using UnityEngine;

public class MG_1_1_ControlsAlign : MonoBehaviour {

	public Camera cam;

	void Start() {

		Vector3 bottomLeft = cam.ScreenToWorldPoint(new Vector3(0, 0, 0));
		transform.position = new Vector3(bottomLeft.x, bottomLeft.y, transform.position.z);
	}
}
