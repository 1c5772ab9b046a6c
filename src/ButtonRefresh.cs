/*
 * Clicking plays the button's sound, then reloads scene 0 after 0.2 seconds.
 */
using UnityEngine;

public class ButtonRefresh : MonoBehaviour {

	void OnMouseUp(){
		audio.Play ();
		// The IsInvoking check ignores repeat clicks during the delay.
		if(!IsInvoking("Refresh"))
			Invoke ("Refresh", 0.2f);
	}

	void Refresh(){
		Application.LoadLevel (0);
	}
}
