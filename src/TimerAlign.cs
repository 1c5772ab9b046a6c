using UnityEngine;

/// <summary>
/// Gestisce la posizione del timer sullo schermo in maniera indipendente dalla dimensione del display su cui viene visualizzato il gioco.
/// </summary>
public class TimerAlign : MonoBehaviour {

	public Camera cam;

	// Use this for initialization
	void Start () {
		// The timer is placed at the top-right corner of the screen, so it stays in that corner on
		// any display size.
		Vector3 wanted_pos = cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
		transform.position = new Vector3(wanted_pos.x, wanted_pos.y, transform.position.z);	
	}
	
}
