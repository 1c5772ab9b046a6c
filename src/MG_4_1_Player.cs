/*
 * Moves a runner that the player taps forward, plus a CPU partner kept a fixed x distance away.
 * Each new touch raises a target position that decays every physics step, and the runner eases
 * toward it. The runner's x motion per step drives the body tilt, arm swing and leg phase, which
 * both figures share. A collision with an object named Win calls main.SaveTimer, and any other
 * collision calls main.Lose.
 */
using UnityEngine;

public class MG_4_1_Player : MonoBehaviour {
    public MG_4_1_MAIN main;
	
	public GameObject CPU;
	
	public GameObject player_arm;
	public GameObject player_leg_SX;
	public GameObject player_leg_DX;

	public GameObject cpu_arm;
	public GameObject cpu_leg_SX;
	public GameObject cpu_leg_DX;
	
	public AudioClip[] sounds;
	
	bool pressed;
	
	float progress;
	float targetProgress;
	float posDifference;
	
	float upDown;
	float oldX;
	float nowX;
	
	float angle;
	float sin;

	int clicks;
	int clickToSound;
	
	// Use this for initialization
	void Start () {
		progress = transform.localPosition.x;
		targetProgress = progress;
		
		oldX = transform.localPosition.x;
		nowX = oldX;

		posDifference = Mathf.Abs(transform.localPosition.x - CPU.transform.localPosition.x);
		clickToSound = Random.Range(2,5);
	}
	
	// Update is called once per frame
	void Update () {
		if(!main.gameRunning) { return; }
		// The pressed flag counts one step per touch-down, however long the finger stays.
		if(Input.touchCount > 0 && !pressed) {
			pressed = true; 
			clicks++;
			targetProgress += 0.25f;
		}
		if(Input.touchCount == 0 && pressed) {
			pressed = false;
		}
	}
	
	void FixedUpdate() {
		// The first sound plays after 2 to 4 taps and later ones every 6 to 13, since the integer
		// Random.Range excludes its maximum.
		if(clicks == clickToSound)
		{
			clicks = 0;
			clickToSound = Random.Range(6,14);
			audio.clip = sounds[Random.Range(0, sounds.Length)];
			audio.Play();
		}
	
		if(main.gameRunning)
		{
			oldX = nowX;
			nowX = transform.localPosition.x;
			// The target drifts back 0.02 per step, so about 12.5 steps undo one 0.25 tap.
			targetProgress -= 0.02f;
			
			upDown = Mathf.SmoothStep(upDown, nowX - oldX, 0.1f);
			
			progress = Mathf.SmoothStep(progress, targetProgress, 0.1f);
	
			// The leg phase advances with forward speed, so the legs stop swinging as the runner
			// stops.
			angle += upDown * 300;
			
			sin = Mathf.Sin(Mathf.Deg2Rad * angle);
		}
		
		transform.localEulerAngles = new Vector3(0, 0, -upDown * 100);
		
		player_arm.transform.localEulerAngles = new Vector3(0, 0, upDown * 250);

		player_leg_DX.transform.localEulerAngles = new Vector3(0, 0, -sin * 15);
		player_leg_SX.transform.localEulerAngles = new Vector3(0, 0, sin * 15);

		CPU.transform.localEulerAngles = new Vector3(0, 0, -upDown * 100);
		
		cpu_arm.transform.localEulerAngles = new Vector3(0, 0, upDown * 250);

		cpu_leg_DX.transform.localEulerAngles = new Vector3(0, 0, -sin * 15);
		cpu_leg_SX.transform.localEulerAngles = new Vector3(0, 0, sin * 15);

		transform.localPosition = new Vector3(progress, transform.localPosition.y, transform.localPosition.z);
	}
	
	void LateUpdate() {
		CPU.transform.localPosition = transform.localPosition + new Vector3(posDifference, 0, 0);
	}
	
	void OnCollisionEnter(Collision coll) {
		if(coll.gameObject.name == "Win") {
			main.SaveTimer();
		}
		else {
			main.Lose();
		}
	}
}
