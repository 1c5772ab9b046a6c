using UnityEngine;

/// <summary>
/// Gestisce la posizione della freccina in basso a destra nel menu
/// </summary>
public class SpinnerAlign : MonoBehaviour {

	public Camera cam;

	// Use this for initialization
	void Start () {
		Vector3 wanted_pos = cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
		// Places the arrow 0.75 units inside the top-right corner of the screen.
		transform.position = new Vector3(wanted_pos.x-0.75f, wanted_pos.y-0.75f, transform.position.z);	
	}
	
}
