/*
 * Plays a looping gesture hint once per install. Every 2 seconds ResetGesture puts the hand sprite
 * at the start, and from 0.5 seconds into each cycle DoMove lets FixedUpdate glide it toward the
 * end point. Meanwhile the text bobs by up to 1/7 unit, one full cycle every 180 steps.
 */
using UnityEngine;

public class TutorialBalloon : MonoBehaviour {

	public GameObject gestureSprite;
	public GameObject floatText;
	public GameObject startPos;
	public GameObject endPos;

	private Vector3 startPosText;
	private Vector3 VY;
	private float angle;
	private bool canMove;

	// Use this for initialization
	void Awake () {

		startPosText = floatText.transform.localPosition;

		// Destroy takes effect at the end of the frame, so the repeats are still scheduled but
		// stop with the object.
		if(PlayerPrefs.GetInt("TUTORIAL_BALLOON") == 1){
			Destroy(this.gameObject);
		}

		InvokeRepeating("ResetGesture",0.01f,2f);
		InvokeRepeating("DoMove",0.5f,2f);
	}

	void ResetGesture(){
		gestureSprite.transform.localPosition = startPos.transform.position;
		canMove = false;
	}
	
	void FixedUpdate () {

		angle+=2f;
		float floatY = (Mathf.Sin (Mathf.Deg2Rad * angle));
		floatText.transform.localPosition = startPosText + new Vector3(0, floatY/7,0);

		if(canMove)
			gestureSprite.transform.localPosition = Vector3.SmoothDamp(gestureSprite.transform.localPosition,endPos.transform.position,ref VY,0.4f);
		
	}

	void DoMove(){
		canMove = true;
	}

	void OnDestroy(){
		// Setting the flag on destroy, on any path, keeps the hint from showing on later runs.
		PlayerPrefs.SetInt("TUTORIAL_BALLOON",1);
	}
}
