/*
 * Moves a blade object to the first touch at a depth of 13 units from the camera and measures how
 * far it travels each physics step. That speed turns on the trail above 0.7 and lets items be cut
 * above 1.
 */
using UnityEngine;

public class MG_4_3_Touch : MonoBehaviour {
	bool touching;

	public GameObject cam;
	public MG_4_3_MAIN main;
	public float speed;
	Vector3 oldPos;
	Vector3 newPos;

	TrailRenderer TR;
		
	public AudioClip[] sounds;
	// Use this for initialization
	void Start () {
		TR = GetComponent<TrailRenderer>();
		
		oldPos = transform.localPosition;
		newPos = oldPos;
	}
	
	// Update is called once per frame
	void Update () {
		if(!main.gameRunning) { return; }
		// Tracking starts only when exactly one finger is down and stops once all fingers are
		// lifted.
		if(Input.touchCount == 1 && !touching) { touching = true; }
		else if (Input.touchCount == 0 && touching) { touching = false; }

		if (touching) {
			transform.position = cam.camera.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 13));
		}
	}
	
	public void MakeSound() {
		audio.PlayOneShot(sounds[Random.Range(0, sounds.Length)]);
	}

	void FixedUpdate() {
		oldPos = newPos;
		newPos = transform.localPosition;
		
		if (touching) speed = Vector3.Distance(oldPos, newPos);
		else speed = 0;
		
		if(speed > 0.7f) { TR.enabled = true; }
		else { TR.enabled = false;} 
	}
}
