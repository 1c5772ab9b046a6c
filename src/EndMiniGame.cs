/*
 * Runs the end-of-minigame sequence once the star count is known. Awake removes the skip button,
 * hides this object and its shadow, and plays the finish sound at once unless playAtFinish is
 * false. Start reveals the object after 0.7 s and silences the game music. At 3.5 s it shows the
 * score screen with the stars and removes both the minigame and itself. stars and miniGame must be
 * set before that 3.5 s call.
 */
using UnityEngine;


/// <summary>
/// Gestisce la fase finale del gioco dopo che è stato determinato il numero di stelle che l'utente ha guadagnato.
/// </summary>
public class EndMiniGame : MonoBehaviour {

	[HideInInspector]
	public int gameID;
	[HideInInspector]
	public int stars;
	[HideInInspector]
	public bool isFinal;
	[HideInInspector]
	public bool isStop;
    [HideInInspector]
    public GameObject miniGame;

	public GameObject shadow;
	public GameObject score;
	public AudioClip finishSound;

	private GameManager GM;
	
	/// <summary>
	/// When false, the finish sound is held back until ActivateRenderer reveals the object at 0.7
	/// s.
	/// </summary>
	public bool playAtFinish = true;
	
	void Awake() {
		if (GameObject.Find("_CLOCK/Skip")) Destroy(GameObject.Find("_CLOCK/Skip"));
		GM = GameObject.Find("MAIN_GROUP").GetComponent<GameManager>();
		renderer.enabled = false;
		shadow.renderer.enabled = false;
		if (playAtFinish) audio.PlayOneShot(finishSound);
	}

	// Use this for initialization
	void Start () {
		Invoke("ActivateRenderer", 0.7f);
		Invoke("EndGame", 3.5f);
	}
	
	void ActivateRenderer() {
		renderer.enabled = true;
		shadow.renderer.enabled = true;
		
		if (!playAtFinish) audio.PlayOneShot(finishSound);
		// Zeroes the music and ambient volume targets on the GameManager and sets their _TS values
		// to 0.1.
		GM.GameMusic_VOL = 0;
		GM.GameAmbient_VOL = 0;
		GM.GameMusic_TS = 0.1f;
		GM.GameAmbient_TS = 0.1f;
	}
	
	void EndGame() {
	
		GM.GameAmbient.Stop();
		GM.GameMusic.Stop();
        
        GameObject.Find("MAIN_GROUP").GetComponent<CalendarObjects>().calendarActive = true;
        
        GameObject camera = GameObject.Find("Main Camera");

		// The prefab reference is replaced by the new instance.
		score = (GameObject)Instantiate(score);
        score.transform.parent = camera.transform;
		score.transform.localPosition = new Vector3(0,0,5);
		score.GetComponent<ScoreScreen>().stars = stars;
		Destroy(miniGame);
		Destroy(gameObject);

	}
	
}
