/*
 * On click, plays its sound and after 0.2 seconds asks the parent screen to select the prize.
 */
using UnityEngine;

public class PrizeButton : MonoBehaviour {

	void OnMouseUp(){
		audio.Play ();
		if(!IsInvoking("Prize"))
			Invoke ("Prize", 0.2f);
	}

	void Prize(){
		transform.parent.SendMessage ("SelectPrize");
	}
}
