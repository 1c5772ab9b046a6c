/*
 * Closes a tapped overlay after 0.2 s, reactivates the calendar and restarts map music if it is
 * silent.
 */
using UnityEngine;

public class KillScreen : MonoBehaviour
{
	GameManager GM;

	void Start()
	{
		GM = GameObject.Find("MAIN_GROUP").GetComponent<GameManager>();
	}

	void OnMouseUp()
	{
		audio.Play();

		// Repeated taps cannot queue several Kill calls.
		if(!IsInvoking("Kill"))
			Invoke("Kill", 0.2f);
	}

	void Kill()
	{
		audio.Play();

		// Attivazione delle caselle
		GameObject.Find("MAIN_GROUP/Calendar/Mongolfiera").SendMessage("OnEnable");

		// Gestione del performance-bug con glow e sole
		if(!GM.MapMusic.isPlaying)
		{
			GM.MapMusic.Play();
			// Both the target and the current volume are set, so GameManager's LateUpdate
			// smoothing starts at 0.5 instead of fading in.
			GM.MapMusic_VOL = 0.5f;
			GM.MapMusic.volume = 0.5f;
		}

		// Nuclear explosion of the screen
		Destroy(transform.parent.gameObject);
	}
}
