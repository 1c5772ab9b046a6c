/*
 * Lets one animal be tapped once: it hides, is destroyed 1.4 s later, and the last tap ends the
 * round.
 */
using UnityEngine;

public class MG_2_2_Item : MonoBehaviour {

	public MG_2_2_MAIN main;

	public AudioClip sound;

	void OnMouseDown () {
		audio.volume = 0.4f;
		audio.PlayOneShot(sound);
		collider.enabled = false;
		renderer.enabled = false;
		Invoke("Delete", 1.4f);

		main.animals++;
		if(main.animals >= main.totalAnimals) {
			main.SaveTimer();
		}
	}
	
	private void Delete () {
		Destroy(gameObject);
	}
}
