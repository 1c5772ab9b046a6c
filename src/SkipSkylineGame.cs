/*
 * On click, plays its sound and after 0.2 seconds asks the target to skip the game.
 */
using UnityEngine;

public class SkipSkylineGame : MonoBehaviour {

	public Transform target;

	void OnMouseUp () {
		audio.Play ();
		if(!IsInvoking("Skip"))
			Invoke ("Skip", 0.2f);
	}
	
	void Skip(){
		target.SendMessage ("SkipGame");
	}
}
