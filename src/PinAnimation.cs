/*
 * Animates a pin landing on the calendar after a region is completed. Awake hides the pin unless
 * that region is already saved as complete, in which case it sits at its target. StartAnimation
 * locks input and spawns the pin small and upside down. It then plays three seconds of glowing
 * "appear", then 2.5 s of "move" with the calendar scroller following. FinishMove restores
 * control, shows the pin tutorial once and opens the finish screen when all five regions are
 * complete.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// Gestisce l'animazione di atterraggio dei pin nel calendario dopo il completamento di un evento.
/// </summary>
public class PinAnimation : MonoBehaviour {
	
	public GameObject lockLayer;
	public GameObject spawnPosition;
	public GameObject targetPosition;
	public GameObject scroller;
	public GameObject balloon;
	public GameObject GlowA;
	public GameObject GlowB;
	public GameObject finishScreen;
	public GameObject pinTutorial;
	
	/// <summary>
	/// The phase strings "static", "appear" and "move" drive FixedUpdate; "static" does nothing.
	/// </summary>
	private string phase = "static";
	/// <summary>
	/// Starts above 1, so the glow stays opaque for 100 steps at -0.02 each and then fades out over
	/// 50 more.
	/// </summary>
	private float glowAlpha = 3;
	private Vector3 posV, scaV, startSca;
	private float angV;
	
	void Awake() {
		pinTutorial.SetActive(false);
		
		startSca = transform.localScale;
		
		// For example, an object named "PIN_asia" reads the key "ASIA_COMPLETE".
		string returningLevelKey = name.Replace("PIN_", string.Empty).ToUpper()+"_COMPLETE";
		
		if (PlayerPrefs.GetInt(returningLevelKey) == 1) {	
			renderer.enabled = true;
			transform.position = targetPosition.transform.position;
		} else {
			renderer.enabled = false;
		}
	}
	
	public void StartAnimation() {		
		lockLayer.collider.enabled = true;
		
		scroller.GetComponent<CalendarScroller>().enabled = false;
		audio.Play();
		
		GlowA.renderer.enabled = true;
		GlowB.renderer.enabled = true;
		transform.position = spawnPosition.transform.position;
		// Starts at a third of the scale; startSca, captured in Awake, is the size it grows back
		// to.
		transform.localScale = transform.localScale/3.0f;
		transform.localEulerAngles = new Vector3(0,0,180);
		phase = "appear";
		renderer.enabled = true;
		StartCoroutine("Sequence");
	}
	
	IEnumerator Sequence() {
		yield return new WaitForSeconds(3);
		phase = "move";
		yield return new WaitForSeconds(2.5f);
		FinishMove();
	}
	
	void StartMove() {
		phase = "move";
	}
	
	void FixedUpdate() {
		
		if (phase == "appear") {	
			GlowA.transform.position = transform.position + new Vector3(0,0,0.1f);
			GlowB.transform.position = transform.position + new Vector3(0,0,0.1f);

			GlowA.transform.localEulerAngles = GlowA.transform.localEulerAngles + new Vector3(0,0,1);
			GlowB.transform.localEulerAngles = GlowB.transform.localEulerAngles + new Vector3(0,0,-1.5f);	
			
			glowAlpha -= 0.02f;
			float clamped_alpha = Mathf.Clamp(glowAlpha, 0, 1);
			
			GlowA.renderer.material.color = new Color(1,1,1,clamped_alpha);
			GlowB.renderer.material.color = new Color(1,1,1,clamped_alpha);
			
			scroller.transform.position = new Vector3(transform.position.x, scroller.transform.position.y, scroller.transform.position.z);
			// The scroller follows the pin's x, clamped to the same -9.2 to 8.4 local range the
			// balloon uses for the camera.
			scroller.transform.localPosition = new Vector3(Mathf.Clamp(scroller.transform.localPosition.x, -9.2f, 8.4f), scroller.transform.localPosition.y, scroller.transform.localPosition.z);
			
			transform.localScale = Vector3.SmoothDamp(transform.localScale, startSca, ref scaV, 0.5f);
			
			float ang = transform.localEulerAngles.z;
			// Rotates from 180 back to 0 over the appear phase.
			ang = Mathf.SmoothDamp(ang, 0, ref angV, 0.5f);
			transform.localEulerAngles = new Vector3(0,0,ang);
		}
		
		
		if (phase == "move") {
			scroller.transform.position = new Vector3(transform.position.x, scroller.transform.position.y, scroller.transform.position.z);
			scroller.transform.localPosition = new Vector3(Mathf.Clamp(scroller.transform.localPosition.x, -9.2f, 8.4f), scroller.transform.localPosition.y, scroller.transform.localPosition.z);
			transform.position = Vector3.SmoothDamp(transform.position, targetPosition.transform.position, ref posV, 0.5f);
		}		
	}
	
	void FinishMove() {
		lockLayer.collider.enabled = false;
		
		scroller.GetComponent<CalendarScroller>().enabled = true;
		
		// The glows are moved far out of view instead of being hidden.
		GlowA.transform.position = new Vector3(999,999,999);
		GlowB.transform.position = new Vector3(999,999,999);
		
		// The tutorial is shown only the first time; the flag is then set for good.
		if (PlayerPrefs.GetInt("TUTORIAL_PINS") != 1) {
			pinTutorial.SetActive(true);
		}
		
		PlayerPrefs.SetInt("TUTORIAL_PINS", 1);
		
		int counter = 0;
		// Sums the five region flags; a total of 5 or more triggers the finish screen.
		counter += PlayerPrefs.GetInt("OCEANIA_COMPLETE");
		counter += PlayerPrefs.GetInt("AMERICA_COMPLETE");
		counter += PlayerPrefs.GetInt("AFRICA_COMPLETE");
		counter += PlayerPrefs.GetInt("ASIA_COMPLETE");
		counter += PlayerPrefs.GetInt("EUROPE_COMPLETE");
		
		if (counter >= 5) {
			if (GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("Arrivato alla schermata finale!");
			GameObject screen = (GameObject)Instantiate(finishScreen);
			screen.transform.parent = Camera.main.transform;
			screen.transform.localPosition = new Vector3(0,0,5);
		}
		
		// Only this component is removed, so the pin stays visible at its target.
		Destroy(this);
	}
	
}
