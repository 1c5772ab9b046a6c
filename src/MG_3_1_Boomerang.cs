/*
 * Throws the boomerang from a swipe and resolves the throw. FixedUpdate scales it by height and
 * adds up the drag distance while the button or a single touch is held. Once that distance passes
 * a fiftieth of the screen height, it pushes the body along the swipe direction and then keeps
 * pulling it back. Hitting layer 9 knocks the target and vines loose and calls Win a second later;
 * hitting layer 10, or 4.5 s passing without a hit, calls Lose. A looping whoosh fades toward
 * whooshLimit, which drops to zero when the throw ends.
 */
using UnityEngine;

public class MG_3_1_Boomerang : MonoBehaviour {

	public MG_3_1_MAIN main;
	public AudioClip whoosh, bananaHit;
	public GameObject lianaSX, lianaDX;
	
	private AudioSource whooshAudio;
	private Vector2 touchPoint, oldPoint, currentPoint;
	private Vector3 finalDelta;
	
	private float maximumDelta, totalDistance;
	
	[HideInInspector]
	public float scaleFactor = 0.04f;
	private float startY, startScale;
	private bool launched, detectSwipe = true;
	
	private float backDivider = 1;
	private float whooshLimit = 0.35f;

	void Start () {
		startY = transform.position.y;
		startScale = transform.localScale.x;
		
		whooshAudio = gameObject.AddComponent<AudioSource>();
		whooshAudio.volume = 0;
	}

	void FixedUpdate () {
		// Scale drops by one for every 1.25 units the boomerang rises above its start, and never
		// goes below zero; with a start scale of 1, it vanishes 1.25 units up.
		float tempScale = startScale - (transform.position.y - startY)/1.25f;
		transform.localScale = Vector3.one * Mathf.Clamp(tempScale, 0, 999);
		
		if(launched) {
			transform.localEulerAngles +=new Vector3(0, 0, 30f);
			// In flight it spins 30 degrees per tick and is pushed against its launch force. This
			// push grows 0.001 each tick, so after 1000 ticks it is twice as strong.
			rigidbody.AddForce(-finalDelta/120 * backDivider);
			backDivider += 0.001f;
		}
		
		if(whooshAudio.volume > whooshLimit) {
			whooshAudio.volume -= 0.003f;
		}
		
		if(Input.GetMouseButton(0) && main.gameRunning) {
			// IF SWIPING SET SWIPING VARIABLES
			
			// CHECK IF SWIPE IS ENDED
			if(!detectSwipe || launched) {
				// These returns come after the flight and audio updates, so those keep running
				// while input stays held after the launch.
				return;
			}
			detectSwipe = true;
			
			// A zero touchPoint marks a swipe not yet started; the final else branch resets it
			// when input is released.
			if(touchPoint == Vector2.zero) {
				touchPoint = Input.mousePosition;
				oldPoint = touchPoint;
			}
			
			currentPoint = Input.mousePosition;
			// Vertical motion counts for a third: a move of 30 right and 30 up adds a magnitude of
			// about 31.6.
			Vector2 tempDelta = new Vector2(currentPoint.x - oldPoint.x, (currentPoint.y - oldPoint.y)/3);
			totalDistance += tempDelta.magnitude;
			
			// DETECT MAXIMUM DELTA MAGNITUDE
			if(tempDelta.magnitude > maximumDelta) {
				maximumDelta = tempDelta.magnitude;
			}
			
			// IF THE DRAG IS > THAN 1/50 OF THE SCREEN, FIRE
			if(totalDistance > Screen.height / 50) {
				// Screen.height is an int, so the threshold uses integer division: a 1080-pixel
				// screen gives 21.
				detectSwipe = false;
				Vector2 swipeDelta = currentPoint - touchPoint;
				
				// Only the swipe direction is kept. The strength is the clamped peak step times
				// 20, so between 600 and 800, and finalDelta keeps that force for the pull back.
				maximumDelta = Mathf.Clamp(maximumDelta, 30, 40);
				rigidbody.AddForce(swipeDelta.normalized * (maximumDelta * 20));
				finalDelta = swipeDelta.normalized * (maximumDelta * 20);
				
				launched = true;
				
				PlayShot();
				
				// Without a hit within 4.5 s the throw is lost; both trigger branches cancel this
				// call.
				Invoke("WaitLose", 4.5f);
			}
			
			oldPoint = currentPoint;
		}
		else if (Input.touchCount == 1 && main.gameRunning) {
			
			if(!detectSwipe || launched) {
				return;
			}
			detectSwipe = true;
			
			if(touchPoint == Vector2.zero) {
				touchPoint = Input.GetTouch(0).position;
				oldPoint = touchPoint;
			}
			
			// Reads the mouse position as in the mouse branch.
			currentPoint = Input.mousePosition;
			Vector2 tempDelta = new Vector2(currentPoint.x - oldPoint.x, (currentPoint.y - oldPoint.y)/3);
			totalDistance += tempDelta.magnitude;
			
			if(tempDelta.magnitude > maximumDelta) {
				maximumDelta = tempDelta.magnitude;
			}
			
			if(totalDistance > Screen.height / 50) {
				detectSwipe = false;
				Vector2 swipeDelta = currentPoint - touchPoint;
				
				maximumDelta = Mathf.Clamp(maximumDelta, 30, 40);
				rigidbody.AddForce(swipeDelta.normalized * (maximumDelta * 20));
				finalDelta = swipeDelta.normalized * (maximumDelta * 20);
				
				launched = true;
				
				PlayShot();
				
				Invoke("WaitLose", 4.5f);
			}
			
			oldPoint = currentPoint;
		}
		else {
			maximumDelta = 0;
			totalDistance = 0;
			touchPoint = Vector2.zero;
			oldPoint = Vector2.zero;
			currentPoint = Vector2.zero;
		}
	}

	private void PlayShot () {
		whooshAudio.clip = whoosh;
		whooshAudio.volume = 0.5f;
		whooshAudio.loop = true;
		whooshAudio.Play();
	}
	
	private void WaitLose () {
		// A limit of zero lets the whoosh fade out fully, about 167 ticks from 0.5.
		whooshLimit = 0;
		main.Lose();
	}
	
	void OnTriggerEnter (Collider coll) {
		if(coll.gameObject.layer == 9 && main.gameRunning) {
			audio.PlayOneShot(bananaHit);
			
			CancelInvoke("WaitLose");
			whooshLimit = 0;
			
			Invoke("Win", 1f);
			
			audio.PlayOneShot(bananaHit);
			
			coll.rigidbody.isKinematic = false;
			coll.rigidbody.AddTorque(0, 0, -60f);
			coll.rigidbody.AddForce(-Vector3.up * 40f);
			// Removing the target's collider keeps it from triggering again as it falls.
			Destroy(coll.collider);
			
			lianaDX.rigidbody.isKinematic = false;
			lianaSX.rigidbody.isKinematic = false;
			lianaDX.rigidbody.AddForce(Vector3.up);
			lianaSX.rigidbody.AddForce(Vector3.up);
			coll.transform.localPosition -= new Vector3(0, 0, 3);
		}
		else if (coll.gameObject.layer == 10 && main.gameRunning) {
			CancelInvoke("WaitLose");
			whooshLimit = 0;
			main.Lose();
		}
	}
	
	/// <summary>
	/// Invoke calls a method of this component by name, so this wrapper lets the win wait 1 s.
	/// </summary>
	private void Win () {
		main.Win();
	}
}
