/*
 * On click, plays its sound and after 0.2 seconds sends StartGame to the target.
 */
using UnityEngine;

public class StartButton : MonoBehaviour {

	public Transform target;

	void OnMouseUp () {
		audio.Play ();
		if(!IsInvoking("StartGame"))
			Invoke ("StartGame", 0.2f);
	}

	void StartGame(){
		target.SendMessage("StartGame");
	}
}
