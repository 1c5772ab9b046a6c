/*
 * Leaves the current minigame when its corner icon is pressed. It logs the event, silences the
 * game audio and restarts the map music at 0.5. It then reactivates the calendar, shows appScreen
 * in front of the camera in full mode and destroys the minigame object.
 */
using UnityEngine;


/// <summary>
/// Gestisce il click sull'icona in alto a sinistra che consente di abbandonare il minigioco.
/// </summary>
public class SkipGame : MonoBehaviour {

	public GameObject minigame;
	public GameObject appScreen;

	private GameManager GM;

	void Start() {
		GM = GameObject.Find("MAIN_GROUP").GetComponent<GameManager>();
	}
	
	void OnMouseDown() {
		
		/* GOOGLE ANALYTICS */
		if (GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("Abbandono il minigioco "+GM.currentGame);
		
		// Both the live AudioSource volume and the GameManager's _VOL value are zeroed, so the
		// sound stops at once and the stored value matches.
		GM.GameAmbient.volume = 0;
		GM.GameAmbient_VOL = 0;
		GM.GameMusic.volume = 0;
		GM.GameMusic_VOL = 0;
		
		GM.MapMusic.Play();
		GM.MapMusic_VOL = 0.5f;
		
		GameObject.Find("MAIN_GROUP").GetComponent<CalendarObjects>().calendarActive = true;
        
        if (GM.fullMode) {
            GameObject camera = GameObject.Find("Main Camera");
			appScreen = (GameObject)Instantiate(appScreen);
            appScreen.transform.parent = camera.transform;
            appScreen.transform.localPosition = new Vector3(0,0,5);
        }

        Destroy(minigame); 
	}
	
}
