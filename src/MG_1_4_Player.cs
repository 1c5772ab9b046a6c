using UnityEngine;

/// <summary>
/// Drag-steered walker: follows the pointer sideways while held, tilts toward its motion and stops
/// on hitting layer 9.
/// </summary>
public class MG_1_4_Player : MonoBehaviour {
	
	private float posX;
	private float posXold, posXnew;
	private float targetPosX;

	private float tempRot;
	public float moveRange =  10f;
	private float diff;

	private bool canMove;
	private bool goDown;
	
	public MG_1_4_MAIN main;
	public MG_1_4_ScrollBG bg, road;
	
	public AudioClip stepSoundOne, stepSoundTwo, stepSoundThree, stepSoundFour, statueCollision;

	public GameObject sprite;
	public Texture textureOne, textureTwo;

	/// <summary>
	/// The old and new X values start equal so the first tilt is zero.
	/// </summary>
	void Awake () {
		// SET THE STARTING X POSITION
		posX = transform.position.x;
		posXold = posX;
		posXnew = posX;
		
		// ALTERNATE THE BUNNY SPRITE LAYERS
		InvokeRepeating("AlternateTexture", Random.Range(0.1f, 0.25f), 0.25f);
	}
	
	void Start () {
		// ADD SOME FORCE TO THE BUNNY UPWARDS
		rigidbody.AddForce(Vector3.up);
	}
	
	/// <summary>
	/// The pointer target is read every frame, even when not held, so the first FixedUpdate after a
	/// press has a current value.
	/// </summary>
	void Update () {
		// GET THE DRAG POSITION
		if(Input.touchCount > 0) {
			Touch t = Input.GetTouch(0);
			Vector3 p = Camera.main.ScreenToWorldPoint(new Vector3(t.position.x, t.position.y, 0));
			targetPosX = p.x;
		}
		else if(Input.GetMouseButton(0)) {
			Vector3 p = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			targetPosX = p.x;
		}
	}
	
	void OnMouseDown () {
		// WHEN THE BUNNY IS CLICKED, SET CAN MOVE
		canMove = true;
		// CALCULATE THE DIFFERECE FROM THE CENTER
		Vector3 t = Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition;
		Vector3 p = Camera.main.ScreenToWorldPoint(new Vector3(t.x, t.y, 0));
		// Keeps the grab offset so the bunny does not jump its center under the finger; for
		// example grabbing 0.5 left of center keeps that gap.
		diff = (transform.position.x-p.x);
	}
	
	void OnMouseUp () {
		// WHEN THE BUNNY IS RELEASED, UNSET CAN MOVE
		canMove = false;
	}
	
	void FixedUpdate () {
		// KEEP THE PREVIOUS POSITION
		posXold = posXnew;
		
		// SET THE X POSITION OF THE BUNNY TO A TARGET CALCULATED FROM DRAG
		if(canMove && main.gameRunning) {
			// A step of 0.75 covers most of the way each physics tick, so the motion is fast but
			// not instant.
			posX = Mathf.SmoothStep(posX, targetPosX+diff, 0.75f);
			posX = Mathf.Clamp(posX, -moveRange, moveRange);
			transform.position = new Vector3(posX, transform.position.y, transform.position.z);
		}
		
		// After a hit the bunny sinks 0.165 units each physics tick, with no lower limit.
		if(goDown) {
			transform.localPosition += new Vector3(0, -0.165f, 0);
		}
		
		// SET THE NEW POSITION
		posXnew = transform.position.x;
		
		// ROTATE THE BUNNY ACCORDING TO OLD POSITION AND NEW POSITION
		float r = (posXold-posXnew)*75;
		tempRot = Mathf.SmoothStep(tempRot, r, 0.3f);
		sprite.transform.localEulerAngles = new Vector3(0, 0, tempRot);
	}
	
	/// <summary>
	/// Runs every 0.25 s; the random first delay keeps its timing apart from other repeating calls.
	/// </summary>
	void AlternateTexture () {
		audio.pitch = Random.Range(0.7f, 1.3f);
		
		// IF THE PLAYER IS WALKING, RANDOMIZE SOUND VOLUME
		if(main.gameRunning) {
			audio.volume = Random.Range(0.2f, 0.5f);
		}
		
		// IF THE PRESENT TEXTURE IS ONE SET TEXTURE 2
		if(sprite.renderer.material.mainTexture == textureOne) {
			sprite.renderer.material.mainTexture = textureTwo;
		}
		else {
			sprite.renderer.material.mainTexture = textureOne;
		}
		
		// RANDOMIZE THE STEP SOUND
		int rand = Random.Range(0,4);

		// Random.Range with int bounds excludes the top value, so rand is 0 to 3 and every case is
		// reachable.
		switch(rand) {
		case 0 : audio.PlayOneShot(stepSoundOne);
			break;
		case 1 : audio.PlayOneShot(stepSoundTwo);
			break;
		case 2 : audio.PlayOneShot(stepSoundThree);
			break;
		case 3 : audio.PlayOneShot(stepSoundFour);
			break;
		}
	}

	/// <summary>
	/// Lowers the volume by 0.05 for each call; the caller decides how often and when to stop.
	/// </summary>
	public void FadeAudio () {
		audio.volume -= 0.05f;
	}

	void OnCollisionEnter (Collision coll) {
		// IF THE BUNNY COLLIDES WITH ANY COLLIDER IN LAYER 9, PLAY COLLISION SOUND
		// AND IS DEAD, SO DESTROY SOME COMPONENTS
		if(coll.gameObject.layer == 9 && main.gameRunning) {
			audio.Stop();
			audio.clip = statueCollision;
			audio.volume = 1;
			audio.Play();
			CancelInvoke("AlternateTexture");
			canMove = false;
			goDown = true;
			// Removing the collider stops further hits, so Lose is called once.
			Destroy(collider);

			main.Lose();
		}
	}
}
