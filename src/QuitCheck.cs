/*
 * On click, closes the parent screen after 0.2 seconds, first re-enabling the calendar balloon and
 * restarting map music at half volume if it had stopped.
 */
using UnityEngine;

public class QuitCheck : MonoBehaviour {

	private GameManager GM;

	void Start(){
		GM = GameObject.Find ("MAIN_GROUP").GetComponent<GameManager>();
	}

	void OnMouseUp(){
		audio.Play ();
		if(!IsInvoking("Kill"))
			Invoke ("Kill", 0.2f);
	}

	void Kill(){
		audio.Play ();
		GameObject.Find("MAIN_GROUP/Calendar/Mongolfiera").SendMessage("OnEnable");

		if(!GM.MapMusic.isPlaying){
			GM.MapMusic.Play();
			GM.MapMusic_VOL = 0.5f;
			GM.MapMusic.volume = 0.5f;
		}

		transform.parent.SendMessage("CloseScreen");
	}
}
