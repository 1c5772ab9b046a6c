/*
 * On click, plays its sound, asks the target intro to speed up after 0.2 seconds, then removes
 * itself.
 */
using UnityEngine;

public class SkipSkylineButton : MonoBehaviour {

	public SkylineScreen target;

	void OnMouseUp () {
		audio.Play ();
		if(!IsInvoking("Skip"))
			Invoke ("Skip", 0.2f);
	}
	
	void Skip(){
		target.SendMessage ("SkipAnimation");
		Destroy (this.gameObject);
	}
}
