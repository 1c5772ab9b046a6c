/*
 * Pulses the button's scale continuously. A tap opens the credits screen in front of the main
 * camera, but only if the finger did not drag first.
 */
using UnityEngine;

public class InfoButton : MonoBehaviour {

	public GameObject CreditsScreen;
	private float touchDelta;
	private float angle;
	private Vector3 startScale;

	// Use this for initialization
	void Start () {
		startScale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0) {
			touchDelta += Input.GetTouch(0).deltaPosition.magnitude;
		} else {
			touchDelta = 0;
		}
	}

	void FixedUpdate() {
		angle += 7;
		float xpos = Mathf.Sin(Mathf.Deg2Rad*angle);
		float ypos = Mathf.Cos(Mathf.Deg2Rad*angle);
		transform.localScale = startScale + new Vector3(xpos/16, ypos/16, 0);
	}

	void OnMouseUp() {
		// touchDelta adds up the first touch's movement for as long as any touch lasts. More than
		// 5 pixels counts as a drag, and the tap is ignored.
		if (touchDelta > 5) return;
		audio.Play();
		if (GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("Visualizzati i credits");
		GameObject credits = (GameObject)Instantiate(CreditsScreen);
		credits.transform.parent = Camera.main.transform;
		credits.transform.localPosition = new Vector3(0,0,5);
	}
}
