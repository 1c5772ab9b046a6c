/*
 * Shows a finished mini-game's result: Start picks the full or demo layout, saves a new best,
 * refreshes the calendar's day cell, then schedules the stars, the rating text and the map music.
 * Buttons on this screen reach CloseScreen, SelectRestart or SelectPrize through SendMessage. Each
 * of these destroys the screen, and OnDestroy then makes sure the map music is playing, unless
 * the game restarts.
 */
using UnityEngine;

public class ScoreScreen : MonoBehaviour {
	
	public GameObject appScreen;
	public GameObject background;
	
	public Texture2D texStandard;
	public Texture2D texDemo;
	
	public Texture2D mascotteLoseTex;
	public GameObject mascotte;
	public GameObject button_prize;
	public GameObject button_back;
	
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	
	public TextMesh text;
	
	public AudioClip loseMusic;
	
	public AudioClip coccarda1;
	public AudioClip coccarda2;
	public AudioClip coccarda3;
	
	[HideInInspector]
	public int stars;
	
	private bool restart = false;
	private GameManager GM;
	
	// Use this for initialization
	void Start () {
		GM = GameObject.Find ("MAIN_GROUP").GetComponent<GameManager>();
		
		// The 2.8 second delay lets the lose jingle play before the map music returns.
		Invoke("StartMusic",2.8f);
		
		Resources.UnloadUnusedAssets();
		
		if(GM.fullMode){
			background.renderer.material.mainTexture = texStandard;
			button_back.SetActive(false);
		} else {
			background.renderer.material.mainTexture = texDemo;
			button_prize.SetActive(false);
		}
		
		if(stars == 0){
			audio.volume = 0.8f;
			audio.PlayOneShot(loseMusic);
			mascotte.renderer.material.mainTexture = mascotteLoseTex;
		}
		
		// The key is the game ID plus "_SCORE", e.g. "7_SCORE". GetInt returns 0 when the key is
		// missing, so any non-zero first result is saved, and a zero-star result is never written.
		if( stars > PlayerPrefs.GetInt(GM.currentGameID.ToString()+"_SCORE") ){
			PlayerPrefs.SetInt(GM.currentGameID.ToString()+"_SCORE",stars);
		}
		
		GameObject.Find("MAIN_GROUP/Caselle/DayItem_"+GM.currentGameID).GetComponent<DayItem>().UpdateScore();
						
		if(GoogleAnalytics.instance)
		GoogleAnalytics.instance.LogScreen("Completato il minigioco " + GM.currentGame + " con "+ stars +" stelle");
		
		// Each star appears 0.4 seconds after the last, and only if earned. With stars = 2, stars
		// 1 and 2 show at 0.4 and 0.8 seconds, and the 1.2 second call shows nothing.
		Invoke("PopStar1",0.4f);
		Invoke("PopStar2",0.8f);
		Invoke("PopStar3",1.2f);
		Invoke("WriteText",1.4f);
	}
	
	private void CloseScreen(){
		// The medal tutorial is only for the demo's first game, and its argument says whether that
		// game was won.
		if(!GM.fullMode){
			
			if((GM.currentGameID==1)) {
				if(stars>0) {
					GM.ShowMedalTutorial(true);
				} else {
					GM.ShowMedalTutorial(false);
				}		
			}
		
			GM.CheckPins ();
		}
		
		Destroy(this.gameObject);	
	}
	
	private void StartMusic(){
		GM.MapMusic.Play ();
		GM.MapMusic_VOL = 0.5f;
		GM.MapMusic.volume = 0.5f;
	}
	
	private void SelectRestart(){
		
		restart = true;
		// Hands audio from the map back to the game's ambient loop, at the level SkylineScreen
		// stored in GameAmbient_SAVE.
		GM.MapMusic_VOL = 0f;
		GM.MapMusic_TS = 0.2f;
		
		GM.GameAmbient_VOL = GM.GameAmbient_SAVE;
		GM.GameAmbient_TS = 0.2f;
		GM.GameAmbient.Play ();
		
		if(GoogleAnalytics.instance)
		GoogleAnalytics.instance.LogScreen("Riprovo il minigioco " + GM.currentGame);
		
		GameObject.Find("MAIN_GROUP").GetComponent<CalendarObjects>().calendarActive = false;
		// This re-creates the prefab recorded in GM.currentGame, so the same mini-game starts
		// again.
		Instantiate (GM.currentGame);
		Destroy(this.gameObject);
	}
	
	private void SelectPrize(){
		GameObject app = Instantiate (appScreen) as GameObject;
		app.GetComponent<AppScreen>().stars = stars;
		// Parenting to the main camera at z = 5 keeps the prize screen in front of the view.
		app.transform.parent = Camera.main.transform;
		app.transform.localPosition = new Vector3(0,0,5f);
		
		Destroy(this.gameObject);
	}
	
	
	// STAR FUNCTIONS
	
	private void PopStar1(){
		
		if(stars>=1){
			star1.renderer.enabled = true;
			audio.PlayOneShot(coccarda1);
		}
		
	}
	
	private void PopStar2(){
		
		if(stars>=2){
			star2.renderer.enabled = true;
			audio.PlayOneShot(coccarda2);
		}
		
	}
	
	private void PopStar3(){
		
		if(stars>=3){
			star3.renderer.enabled = true;
			audio.PlayOneShot(coccarda3);
		}
		
	}
	
	
	private void WriteText(){
		// Values outside 0 to 3 leave the text as it was.
		switch(stars){
			
			case 0:
				text.text = "BAD...";
				break;
			case 1:
				text.text = "VERY GOOD!";
				break;
			case 2:
				text.text = "FANTASTIC!";
				break;
			case 3:
				text.text = "PERFECT!";
				break;
			default: break;	
		}
	}

	void OnDestroy(){
		if(!restart && !GM.MapMusic.isPlaying){
			StartMusic ();
		}
	}

}
