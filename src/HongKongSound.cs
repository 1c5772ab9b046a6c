/*
 * Adds its own audio source at 0.7 volume and plays the assigned clip once, 6.3 seconds after
 * Start.
 */
using UnityEngine;

public class HongKongSound : MonoBehaviour {
	
	public AudioClip clip;
	
	private AudioSource sound;
	
	// Use this for initialization
	void Start () {
		sound = gameObject.AddComponent<AudioSource>();
		sound.clip = clip;
		sound.volume = 0.7f;
		
		Invoke ("PlaySound",6.3f);
	}
	
	void PlaySound(){
		sound.Play();
	}
}
