/*
 * Lets the player drag a skier sideways while the game runs. OnMouseDown stores the
 * pointer-to-skier offset, Update tracks the pointer x, and FixedUpdate eases the skier toward
 * that point within plus or minus moveRange. The same step animates the arms, sets the ski sound
 * volume from sideways speed and bends the legs to match. Touching a layer 9 trigger stops
 * movement, sinks the skier and calls main.Lose.
 */
using UnityEngine;

public class MG_4_2_Player : MonoBehaviour {
	
	float posX;
	float targetPosX;
	float diff;
	float skiVolume;
	
	bool canMove;
	bool goDown;
	
	public MG_4_2_MAIN main;
	
	public GameObject sprite_body;
	public GameObject sprite_arm_sx;
	public GameObject sprite_arm_dx;
	public GameObject sprite_leg_sx;
	public GameObject sprite_leg_dx;
	
	float ang;
	
	float posXold;
	float posXnew;
	float sxV;
	float dxV;

	public float moveRange = 10;
	
	void Awake() {
		posX = transform.position.x;
		posXold = posX;
		posXnew = posX;
	}

	// Use this for initialization
	void Start () {
		rigidbody.AddForce(Vector3.up);
	}

	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0) {
			Touch t = Input.GetTouch(0);
			
			Vector3 touchPos = Camera.main.ScreenToWorldPoint(new Vector3(t.position.x, t.position.y, 0));
			targetPosX = touchPos.x;
		}
		else if(Input.GetMouseButton(0)) {
			Vector3 touchPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			targetPosX = touchPos.x;
		}
	}
	
	void OnMouseDown() {
		canMove = true;
		Vector3 t = Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition;
		Vector3 touchPos = Camera.main.ScreenToWorldPoint(new Vector3(t.x, t.y, 0));
			
		// Keeps the grab offset so the skier does not jump to center itself under the finger.
		diff = (transform.position.x - touchPos.x);
	}
	
	void OnMouseUp() {
		canMove = false;
	}

	void FixedUpdate () {
		posXold = posXnew;

		ang += 7;
		float sin = Mathf.Sin(ang * Mathf.Deg2Rad);
		
		sprite_arm_sx.transform.localEulerAngles = new Vector3(0, 0, sin * 3);
		sprite_arm_dx.transform.localEulerAngles = new Vector3(0, 0, - sin * 3);
	
		if(canMove && main.gameRunning) {
			// Mathf.SmoothStep with t at 0.75 covers about 84 percent of the remaining gap each
			// step.
			posX = Mathf.SmoothStep(posX, targetPosX + diff, 0.75f);
			posX = Mathf.Clamp(posX, -moveRange, moveRange);
			
			transform.position = new Vector3(posX, transform.position.y, transform.position.z);
		}
		
		if(goDown) { 
			transform.localPosition += new Vector3(0, -0.05f, 0);
		}
		
		posXnew = posX;
		
		// Volume stays at least 0.05 and rises with the x distance moved this step.
		skiVolume = Mathf.SmoothStep(skiVolume, Mathf.Abs(posXold - posXnew), 0.35f);
		audio.volume = 0.05f + skiVolume;

		float legTarget = (posXold - posXnew) * 55;
		
		sxV = Mathf.SmoothStep(sxV, legTarget, 0.2f);
		dxV = Mathf.SmoothStep(sxV, legTarget, 0.2f);
		
		sprite_leg_sx.transform.localEulerAngles = new Vector3(0, 0, sxV); 
		sprite_leg_dx.transform.localEulerAngles = new Vector3(0, 0, dxV);
	}
	
	void OnTriggerEnter (Collider coll) {
		if(coll.gameObject.layer == 9 && main.gameRunning) {
			canMove = false;
			goDown = true;
			// Removing its own collider stops any further triggers after the first hit.
			Destroy (collider);
			main.Lose();
		}
	}
}
