/*
 * Plays the countdown shown before a minigame. The sign starts at five times its scale and eases
 * down to normal. After 2 s StartGame hides it and spawns a wobbling Go object as its child. At
 * 1.1 s the Go object starts shrinking, and at 1.3 s "StartGame" is sent to comp and the countdown
 * destroys itself.
 */
using UnityEngine;


/// <summary>
/// Gestisce il countdown prima dell'inizio del minigioco.
/// </summary>
public class GetReady : MonoBehaviour {

	public MonoBehaviour comp;
	public GameObject Go;
	public GameObject Shadow;

	private float angle;
	private GameObject GoObj;
	private bool goClosing;
	
	private Vector3 startScale, startScaleGo;
	private float angMult = 1, scalemultiplier = 5, scalemultiplierGo = 5, scalemultiplierGoClose = 1;
	
	void Awake() {		
		Resources.UnloadUnusedAssets();
		startScale = transform.localScale;
	}

	// Use this for initialization
	void Start () {
		Invoke("StartGame", 2);
	}
	
	void FixedUpdate() {
		transform.localScale = startScale*scalemultiplier;
		// SmoothStep with t 0.2 covers 10.4% of the gap each step. From 5 toward 1 that gives 5 -
		// 4*0.104 = 4.584.
		scalemultiplier = Mathf.SmoothStep(scalemultiplier, 1, 0.2f);
		
		if (GoObj && !goClosing) {
			angle += 30;
			
			float xpos = Mathf.Sin(Mathf.Deg2Rad*angle)/100;
			float ypos = Mathf.Cos(Mathf.Deg2Rad*angle)/100;
			
			GoObj.transform.localScale = startScaleGo + new Vector3(xpos,ypos,0)*scalemultiplierGo;
			// The wobble amplitude drops 0.3 per step, so it dies out after about 17 steps from 5.
			if (scalemultiplierGo > 0) {
				scalemultiplierGo -= 0.3f;
			} else {
				scalemultiplierGo = 0;
			}
		}
		
		if (GoObj && goClosing) {
			scalemultiplierGoClose = Mathf.SmoothStep(scalemultiplierGoClose, 0, 0.5f);
			GoObj.transform.localScale = startScaleGo*scalemultiplierGoClose;
		}
	}
	
	void StartGame() {
		GoObj = (GameObject)Instantiate(Go, transform.position, Quaternion.identity);
		GoObj.transform.parent = transform;
		startScaleGo = GoObj.transform.localScale;
			
		renderer.enabled = false;
		Shadow.renderer.enabled = false;
		Invoke("Execute", 1.3f);
		Invoke("CloseGo", 1.1f);
		
	}
	
	void CloseGo() {
		goClosing = true;
		// Re-reads the current scale so the shrink starts from the wobbling size instead of
		// jumping back.
		startScaleGo = GoObj.transform.localScale;
	}

	void Execute() {
		comp.SendMessage("StartGame");
		// Go is parented to this object, so it is destroyed with it.
		Destroy(gameObject);
	}
}
