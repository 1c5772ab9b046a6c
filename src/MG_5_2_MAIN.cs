/*
 * Runs a reaction mini-game: StartGame starts music and the clock-hand countdown, whose AddHour
 * calls StartTimer to start the real clock and shake the teacup. A teacup tap reaches SaveTimer,
 * which loses if the clock had not started and otherwise scores stars from nowTimer, the time
 * still left. If the clock runs out first, Update spawns timeIsUp with no stars. The result object
 * doubles as the done flag SaveTimer checks.
 */
using UnityEngine;

public class MG_5_2_MAIN : MonoBehaviour {
	
	public int gameID;
	public float playTime = 15;
	
	public float SCORE_LOW = 12;
	public float SCORE_MID = 18;
	public float SCORE_HIGH = 24;
	
	public MG_5_2_Lancette tickers;
	public TextMesh timer;
	public GameObject timeIsUp;
	public GameObject finish;
	public GameObject youLose;
	public AudioClip bgm;
	public float bgm_vol;
	public GameObject teacup;
	public AudioClip pourTea;
	
	private Vector3 teacupPos;
	private GameManager GM;
	private GameObject result;
	private float startTimer;
	private float nowTimer;
	public bool gameRunning;
	private int stars;
	
	private float cupVibrate;
	
	// Use this for initialization
	void Start () {
		nowTimer = playTime;
		name = name.Replace("(Clone)", string.Empty);
		GM = GameObject.Find("MAIN_GROUP").GetComponent<GameManager>();
		teacupPos = teacup.transform.localPosition;
	}
	
	/// <summary>
	/// Unlike StartTimer this leaves gameRunning false, so nowTimer stays at playTime during the 4
	/// s countdown.
	/// </summary>
	void StartGame ()
	{
		GM.GameMusic.volume = bgm_vol;
		GM.GameMusic.clip = bgm;
		GM.GameMusic.loop = true;
		GM.GameMusic_VOL = GM.GameMusic.volume;
		GM.GameMusic.Play();
		
		tickers.StartCountdown();
	}
	
	public void StartTimer ()
	{
		gameRunning = true;
		startTimer = Time.realtimeSinceStartup;
		audio.Play();
		// At 0.4 the cup jitters up to ±0.2 units and ±6°, fading by 0.007 per physics step, so
		// for about 57 steps.
		cupVibrate = 0.4f;
	}
	
	void FixedUpdate ()
	{
		float xVibration = Random.Range(-0.5f, 0.5f) * cupVibrate;
		float yVibration = Random.Range(-0.5f, 0.5f) * cupVibrate;
		
		// Offsets start from teacupPos each step, so jitter never accumulates and the cup rests
		// exactly in place once cupVibrate is 0.
		teacup.transform.localPosition = teacupPos + new Vector3(xVibration, yVibration, 0);
		teacup.transform.localEulerAngles = new Vector3(0, 0, xVibration * 30);
		
		if(cupVibrate > 0f){
			cupVibrate = cupVibrate - 0.007f;
		}else{
			cupVibrate = 0f;
		}
	}
	
	
	
	// Update is called once per frame
	void Update () {
		
		if(nowTimer == 0 && gameRunning == true){
			gameRunning = false;
			result = (GameObject)Instantiate(timeIsUp, transform.position + new Vector3(0,0,0.9f), Quaternion.identity);
			result.GetComponent<EndMiniGame>().gameID = gameID;
			result.GetComponent<EndMiniGame>().miniGame = gameObject;
			result.GetComponent<EndMiniGame>().stars = 0;
		}
		
		// SaveTimer sets gameRunning false, which freezes nowTimer and the display at the tap.
		if(gameRunning){
			nowTimer = playTime - (Time.realtimeSinceStartup - startTimer);
			nowTimer = Mathf.Clamp(nowTimer, 0, playTime);
		}
		
		timer.text = FormatTime(nowTimer);
	}
	
	public void SaveTimer ()
	{
		// A tap after the game has ended changes nothing.
		if(result) return;
		audio.PlayOneShot(pourTea);
		
		gameRunning = false;
		
		// Time left still at playTime means the clock had not started: the tap came too early.
		if(nowTimer >= playTime - 0.001f){
			//PERSO!
			result = (GameObject)Instantiate(youLose, transform.position + new Vector3(0,0,0.9f), Quaternion.identity);
			result.GetComponent<EndMiniGame>().gameID = gameID;
			result.GetComponent<EndMiniGame>().miniGame = gameObject;
			result.GetComponent<EndMiniGame>().stars = 0;
		}else{
			Debug.Log(nowTimer);
		
			// Example: with playTime 15, a tap 2 s after the start leaves 13 s, which meets
			// SCORE_LOW 12 for 1 star.
			if(nowTimer >= SCORE_LOW){
				stars = 1;
			}
			
			if(nowTimer >= SCORE_MID){
				stars = 2;
			}
			
			if(nowTimer >= SCORE_HIGH){
				stars = 3;
			}
			
			result = (GameObject)Instantiate(finish, transform.position + new Vector3(0,0,0.9f), Quaternion.identity);
			result.GetComponent<EndMiniGame>().gameID = gameID;
			result.GetComponent<EndMiniGame>().miniGame = gameObject;
			result.GetComponent<EndMiniGame>().stars = stars;
		}
		
		Debug.Log("STARS: " + stars);
	}
	
	
	
	public string FormatTime(float time)
	{
	    // Same formatting as the other FormatTime methods; 15 gives "15 : 000".
	    int intTime = (int) Mathf.Floor(time);
	    int seconds = intTime % 60;
	    
	    float fraction = time * 1000;
	    fraction = Mathf.RoundToInt(fraction % 1000);
	    
	    string secondsText = "";
	    
	    if (seconds < 10)
	    {
	        secondsText = "0" + seconds;
	    }else{
	        secondsText = "" + seconds;
	   	}
	       
	    string milliSeconds = "";
		if(fraction < 10){
			milliSeconds = "00" + fraction;
		}else if(fraction < 100){
	        milliSeconds = "0" + fraction;
	    }else if(fraction < 1000){
	        milliSeconds = "" + fraction;
	    }else{
	        milliSeconds = "000";
	    }
	
	    return secondsText + " : " + milliSeconds;
	}
}
