/*
 * Lets the player drag the balloon over the calendar. The balloon follows the finger with the
 * offset where it was grabbed, stays within the camera view and a vertical range, and pans the
 * camera near the edges. It tilts with its horizontal speed and bobs. If it is released over a
 * layer 11 trigger, it eases down onto that day and calls SelectDay 1.5 s later. OnEnable resets
 * it to take-off state.
 */
using UnityEngine;

/// <summary>
/// Gestisce il movimento della mongolfiera e il controllo della scena dopo l'atterraggio sulle icone del calendario
/// </summary>
public class Mongolfiera : MonoBehaviour {
	/// <summary>
	/// True while held, and for 0.1 s after release because of ReleaseBalloon's delay.
	/// </summary>
	[HideInInspector]
	public bool canMove;
	/// <summary>
	/// takeOff eases the sprite back to its flying pose. launchGame blocks dragging and a second
	/// launch. startedGame blocks landing again until the balloon leaves the day.
	/// </summary>
	private bool takeOff;
	private bool startedGame;
	private bool launchGame;

	public GameObject lockLayer;
	public Camera cam;
	public GameObject sprite;
	public GameObject shadow;

	private float posX;
	private float posY;
	private float posXold;
	private float posXnew;
	private float targetPosX;
	private float targetPosY;
	private float tempRot;
	private float diffX;
	private float diffY;
	private float angle;
	
	public DayItem day;

	public AudioClip sfx_click;	
	public AudioClip sfx_deClick;
	
	private Vector3 takeOff_SCA, takeOff_POS, POS_v, SCA_v, takeOff_SCA_Shadow, SCA_v_Shadow;
	private Vector3 landing_SCA = new Vector3(0.6686289f, 0.6686289f, 0.6686289f);
	private Vector3 landing_POS = new Vector3(0, 1.030743f, 0);
	private Vector3 landing_SCA_Shadow = new Vector3(0.9267449f, 0.6524805f, 0.1593652f);

	void Awake() {
		posX = transform.position.x;
		posXold = posX;
		posXnew = posX;

		takeOff_POS = sprite.transform.localPosition;
		takeOff_SCA = sprite.transform.localScale;
		takeOff_SCA_Shadow = shadow.transform.localScale;
	}

	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch(0);

		    Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 0));
			
			// Stores the latest touch position even when not dragging, so the follow target is
			// current when the drag begins.
			targetPosX = pos.x;
			targetPosY = pos.y;
			
		}
	}
	
	void OnMouseDown() {
		if (launchGame) return;

		audio.PlayOneShot(sfx_click);

		if (GameObject.Find("Tutorials/TUT_Balloon")) Destroy(GameObject.Find("Tutorials/TUT_Balloon"));
		if (GameObject.Find("Tutorials/TUT_WinMedals_Lose")) Destroy(GameObject.Find("Tutorials/TUT_WinMedals_Lose"));
		if (GameObject.Find("Tutorials/TUT_WinMedals_Win")) Destroy(GameObject.Find("Tutorials/TUT_WinMedals_Win"));
		if (GameObject.Find("Tutorials/TUT_WinPins")) Destroy(GameObject.Find("Tutorials/TUT_WinPins"));

		canMove = true;
		Touch touch = Input.GetTouch(0);

		Vector3 wanted_pos = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 0));
	
		// Grab offset: keeps the same point of the balloon under the finger instead of snapping
		// its center there.
		diffX = transform.position.x - wanted_pos.x;
		diffY = transform.position.y - wanted_pos.y;
	}
	
	void OnMouseUp() {
		audio.PlayOneShot(sfx_deClick);
		Invoke("ReleaseBalloon", 0.1f);
	}
	
	void ReleaseBalloon() {
		canMove = false;
	}
	
	void FixedUpdate() {
	
		posXold = posXnew;
		
		// The horizontal limits are the screen edges in world units, each pulled in by 1.
		float lowerBounds = cam.ScreenToWorldPoint(new Vector3(0, 0, 0)).x + 1;
		float upperBounds = cam.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x - 1;

		if (canMove && !launchGame) {
			
			// SmoothStep with t 0.75 covers 84.4% of the remaining distance each fixed step.
			posX = Mathf.SmoothStep(posX, targetPosX+diffX, 0.75f);
			posX = Mathf.Clamp(posX, lowerBounds, upperBounds);
			
			posY = Mathf.SmoothStep(posY, targetPosY+diffY, 0.75f);
			posY = Mathf.Clamp(posY, -6.3f, 4.87f);
			
			transform.position = new Vector3(posX, posY, transform.position.z);
			
		}
		
		if (canMove) {
			// Within 2 units of an edge the camera moves 0.15 per step, but only while its local x
			// stays between -9.2 and 8.4.
			if (posX < lowerBounds+2) {
				if (cam.transform.localPosition.x > -9.2f) {
					cam.transform.position = cam.transform.position - new Vector3(0.15f, 0, 0);
				}
			}
			if (posX > upperBounds-2) {
				if (cam.transform.localPosition.x < 8.4f) {
					cam.transform.position = cam.transform.position + new Vector3(0.15f, 0, 0);
				}
			}
		}
		
		if (takeOff) {
			sprite.transform.localPosition = Vector3.SmoothDamp(sprite.transform.localPosition, takeOff_POS, ref POS_v, 0.4f);
			sprite.transform.localScale = Vector3.SmoothDamp(sprite.transform.localScale, takeOff_SCA, ref SCA_v, 0.4f);
			shadow.transform.localScale = Vector3.SmoothDamp(shadow.transform.localScale, takeOff_SCA_Shadow, ref SCA_v_Shadow, 0.4f);
		}

		posXnew = transform.position.x;
		
		// Tilt comes from the horizontal speed. Moving 0.02 right in a step gives -1.5 degrees,
		// and moving left gives a positive tilt.
		float diff = (posXold - posXnew)*75;
		
		tempRot = Mathf.SmoothStep(tempRot, diff, 0.3f);
		sprite.transform.localEulerAngles = new Vector3(0,0, tempRot);
		shadow.transform.localPosition = new Vector3(tempRot/40, shadow.transform.localPosition.y, shadow.transform.localPosition.z);
		
		angle += 3;
		float ypos = Mathf.Sin(Mathf.Deg2Rad*angle);
		// The bob adds sin/100 each step rather than setting a position, so over each 120-step
		// cycle the offsets cancel out.
		sprite.transform.localPosition = sprite.transform.localPosition + new Vector3(0, ypos/100, 0);

	}
	
	void OnTriggerStay(Collider coll) {
		// Only lands after release and only while no game was just started from this trigger.
		if (coll.gameObject.layer == 11 && canMove == false && !startedGame) {
		
			if (!launchGame) {
				// takeOff is cleared because its SmoothDamp calls share the velocity vectors with
				// the landing ones and would pull the other way.
				lockLayer.collider.enabled = true; takeOff = false;
				day = coll.GetComponent<DayItem>();
				launchGame = true;
				Invoke("LaunchGame", 1.5f);
			}
			sprite.transform.localPosition = Vector3.SmoothDamp(sprite.transform.localPosition, landing_POS, ref POS_v, 0.4f);
			sprite.transform.localScale = Vector3.SmoothDamp(sprite.transform.localScale, landing_SCA, ref SCA_v, 0.4f);
			shadow.transform.localScale = Vector3.SmoothDamp(shadow.transform.localScale, landing_SCA_Shadow, ref SCA_v_Shadow, 0.4f);
			
			// Pulls the balloon toward the day's center, 2.8% of the gap per step.
			posX = Mathf.SmoothStep(posX, coll.transform.position.x, 0.1f);
			posY = Mathf.SmoothStep(posY, coll.transform.position.y, 0.1f);
			transform.position = new Vector3(posX, posY, transform.position.z);
		}
	}
	
	void OnTriggerExit(Collider coll) {
		// Leaving the day clears startedGame, so the same day can be landed on again.
		if (coll.gameObject.layer == 11 && startedGame) {
			startedGame = false;
		}
	}

	/// <summary>
	/// Each time the balloon is enabled it unlocks input, plays the take-off easing and allows a
	/// new launch.
	/// </summary>
	void OnEnable() {
        lockLayer.collider.enabled = false;
		takeOff = true;
		launchGame = false;
	}
	
	/// <summary>
	/// Runs 1.5 s after landing. The day captured in OnTriggerStay is selected here.
	/// </summary>
	void LaunchGame() {
		lockLayer.collider.enabled = false;
		day.SelectDay();
		startedGame = true;
	}

}
