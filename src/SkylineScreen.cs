/*
 * Plays the animated intro before a mini-game. Start fills in the gesture hint and description,
 * pushes the presentation panels off screen to the right, and schedules the ambient loop and a
 * whoosh. Each FixedUpdate step scrolls the layered skyline left and bobs the balloon. From here
 * the player can speed up the intro (SkipAnimation), start the game (StartGame, then BeginGame) or
 * skip it (SkipGame). Every exit records the game in GameManager and destroys this screen.
 */
using UnityEngine;

public class SkylineScreen : MonoBehaviour {

	[HideInInspector]
	public string description;
	[HideInInspector]
	public Texture2D gesture;
	[HideInInspector]
	public GameObject relatedGame;
	[HideInInspector]
	public int gameID;

	public GameObject appScreen;
	public GameObject gestureSprite;
	public TextMesh descriptionText;
	

	private GameManager GM;
	private float balloonY;
	private float ang;
	private float speed = 0.3f;
	private float balloonSpeed = 0.07f; 
	
	public AudioClip whoosh;
	public AudioClip mg_ambient;
	public float mg_ambient_vol;
	
	public GameObject back_1;
	public GameObject back_2;
	public GameObject mid_1;
	public GameObject mid_2;
	public GameObject top_1;
	public GameObject top_2;
	
	public GameObject balloon;
	
	public GameObject element;
	public GameObject presentation;
	
	void Start(){
		balloonY = balloon.transform.localPosition.y;
		GM = GameObject.Find ("MAIN_GROUP").GetComponent<GameManager>();
		
		Resources.UnloadUnusedAssets ();
		
		gestureSprite.renderer.material.mainTexture = gesture;
		descriptionText.text = description;
		// Both panels start 30 units to the right and slide in. At speed 0.3 they move 0.39 units
		// per fixed step, so they arrive after about 77 steps.
		element.transform.localPosition += new Vector3(30f,0,0F);
		presentation.transform.localPosition += new Vector3(30f,0,0f);
		
		gameObject.AddComponent<AudioSource>();
		audio.clip = whoosh;
		audio.playOnAwake = false;
		audio.loop = false;
		audio.volume = 0.3f;
		
		Invoke ("PlayAmbient",4f);
		Invoke ("PlayWhoosh", 5f);
	}
	
	void PlayAmbient(){
		GM.GameAmbient_TS = 0.05f;
		GM.GameAmbient_VOL = mg_ambient_vol;
		// The level is also saved in GameAmbient_SAVE so ScoreScreen can restore it on restart.
		GM.GameAmbient_SAVE = mg_ambient_vol;
		GM.GameAmbient.clip = mg_ambient;
		GM.GameAmbient.loop = true;
		GM.GameAmbient.Play ();
		GM.MapWind_VOL = 0;
		GM.MapWind_TS = 0.05f;
	}
	
	void PlayWhoosh(){
		GM.MapMusic.Stop ();
		audio.Play();

	}
	
	void FixedUpdate () {
		
		// Per step at speed 0.3, the back layer moves 0.03, the middle 0.045 and the top 0.075
		// units, so nearer layers scroll faster.
		Vector3 backMovement = new Vector3(0.1f*speed,0,0);
		back_1.transform.position -= backMovement;
		back_2.transform.position -= backMovement;
		
		Vector3 midMovement = new Vector3(0.15f*speed,0,0);
		mid_1.transform.position -= midMovement;
		mid_2.transform.position -= midMovement;
		
		Vector3 topMovement = new Vector3(0.25f*speed,0,0);
		top_1.transform.position -= topMovement;
		top_2.transform.position -= topMovement;
		
		Vector3 panelMovement = new Vector3(1.3f*speed,0,0);
		element.transform.position -= panelMovement;
		
		// Once the presentation's local x reaches 0 or less, it is pinned at 0 so it stops in
		// place while the element keeps moving.
		if(presentation.transform.localPosition.x>0)
			presentation.transform.position -= panelMovement;
		else
			presentation.transform.localPosition = new Vector3(0,presentation.transform.localPosition.y,presentation.transform.localPosition.z);
		
		// Three degrees per step makes one full bob every 120 steps. The height swings by up to a
		// fifteenth of the balloon's local y scale around its starting height.
		ang += 3;
		float val_y = (Mathf.Sin (Mathf.Deg2Rad * ang))/15f * balloon.transform.localScale.y;
		
		balloon.transform.position += new Vector3(0.2f*balloonSpeed,0,0);
		balloon.transform.localPosition = new Vector3(balloon.transform.localPosition.x, balloonY+val_y, balloon.transform.localPosition.z);
		
	}
	
	
	private void SkipAnimation(){
		// Multiplying by 5.5 raises the slide from 0.39 to about 2.1 units per step. Repeated
		// calls would compound the speed, but the skip button destroys itself after one call.
		speed *=5.5f;
		balloonSpeed *=5.5f;
		
		// The pending whoosh and ambient calls are cancelled, and the ambient starts at once.
		CancelInvoke ("PlayWhoosh");
		CancelInvoke ("PlayAmbient");
		
		PlayAmbient ();
	}
	
	private void StartGame(){
		// The guard ignores repeat requests during the 0.4 second delay.
		if(!IsInvoking("BeginGame"))
			Invoke ("BeginGame",0.4f);
	}
	
	private void BeginGame(){
		GameObject.Find("MAIN_GROUP").GetComponent<CalendarObjects>().calendarActive = false;
		Instantiate (relatedGame);
		// ScoreScreen later uses these values for its save key and for restarting the game.
		GM.currentGame = relatedGame;
		GM.currentGameID = gameID;
		Destroy(this.gameObject);
	}
	
	private void SkipGame(){
		GM.GameAmbient_TS = 0.1f;
		GM.GameAmbient_VOL = 0;
		GM.MapMusic_TS = 0.1f;
		GM.MapMusic_VOL = 0.5f;
		// Stopping before Play starts the map music from the beginning.
		GM.MapMusic.Stop ();
		GM.MapMusic.Play ();
		
		// In full mode the game is marked as current and the app screen opens. In demo mode
		// control returns to the calendar balloon.
		if(GM.fullMode){
			GameObject app = Instantiate (appScreen) as GameObject;
			app.transform.parent = GameObject.Find("Main Camera").transform;
			app.transform.localPosition = new Vector3(0,0,5f);
			GM.currentGameID = gameID;
			Destroy(this.gameObject);
		} else {
			GameObject.Find("MAIN_GROUP/Calendar/Mongolfiera").SendMessage("OnEnable");
			Destroy(this.gameObject);
		}
	}
}
