/*
 * On click, plays its sound and after 0.2 seconds asks the parent screen to restart the game.
 */
using UnityEngine;

public class RestartButton : MonoBehaviour {

	void OnMouseUp(){
		audio.Play ();
		if(!IsInvoking("Restart"))
			Invoke ("Restart", 0.2f);
	}

	void Restart(){
		transform.parent.SendMessage ("SelectRestart");
	}
}
