/*
 * Runs a timed puzzle: StartGame starts the looping music and a real-time clock, and Update counts
 * nowTimer down from playTime while MG_4_4_Item pieces raise placedPieces. If the clock hits zero
 * first, a timeIsUp result with no stars is spawned; if every piece is placed first, stars are
 * scored from time left and a finish result is spawned. Both results receive gameID, this object
 * and isStop through EndMiniGame.
 */
using UnityEngine;

public class MG_4_4_MAIN : MonoBehaviour {
	
	public int gameID;
	public float playTime = 5;
	public int pieces = 8;
	
	/// <summary>
	/// The game ends when the clock reaches zero, and nowTimer is time remaining. With playTime 5,
	/// placing all pieces with 2.6 s left gives 3 stars, and 2 s gives 2.
	/// </summary>
	public float SCORE_LOW = 1.3f;
	public float SCORE_MID = 1.9f;
	public float SCORE_HIGH = 2.5f;
	
	public TextMesh timer;
	public GameObject timeIsUp;
	public GameObject finish;
	public AudioClip bgm;
	public float bgm_vol;
	
	private GameManager GM;
	private GameObject result;
	private float startTimer;
	private float nowTimer;
	[HideInInspector]
	public int placedPieces = 0;
	public bool gameRunning;
	int stars;
	
	// Use this for initialization
	void Start () {
		nowTimer = playTime;
		// Strips the "(Clone)" suffix Instantiate adds, so the object keeps its prefab name.
		name = name.Replace("(Clone)", string.Empty);
		GM = GameObject.Find("MAIN_GROUP").GetComponent<GameManager>();
	}
	
	void StartGame ()
	{
		GM.GameMusic.volume = bgm_vol;
		GM.GameMusic.clip = bgm;
		GM.GameMusic.loop = true;
		GM.GameMusic_VOL = GM.GameMusic.volume;
		GM.GameMusic.Play();
		startTimer = Time.realtimeSinceStartup;
		gameRunning = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		// The end checks run before this frame's clock update, and time-up is tested first, so a
		// last piece placed in the frame the clock hits zero still counts as time up.
		if(nowTimer == 0 && gameRunning == true){
			gameRunning = false;
			result = (GameObject)Instantiate(timeIsUp, transform.position + new Vector3(0,0,0.9f), Quaternion.identity);
			result.GetComponent<EndMiniGame>().gameID = gameID;
			result.GetComponent<EndMiniGame>().miniGame = gameObject;
			result.GetComponent<EndMiniGame>().stars = 0;
			result.GetComponent<EndMiniGame>().isStop = true;
		}else if(placedPieces == pieces && gameRunning == true){
			gameRunning = false;
			
			// Below SCORE_LOW none of these fire and stars stays 0.
			if(nowTimer >= SCORE_LOW){
				stars = 1;
			}
			
			if(nowTimer >= SCORE_MID){
				stars = 2;
			}
			
			if(nowTimer >= SCORE_HIGH){
				stars = 3;
			}
			
			Debug.Log("STARS: " + stars);
			result = (GameObject)Instantiate(finish, transform.position + new Vector3(0,0,0.9f), Quaternion.identity);
			result.GetComponent<EndMiniGame>().gameID = gameID;
			result.GetComponent<EndMiniGame>().miniGame = gameObject;
			result.GetComponent<EndMiniGame>().stars = stars;
			result.GetComponent<EndMiniGame>().isStop = true;
		}
		
		if(gameRunning){
			// Real time ignores Time.timeScale; clamping lets nowTimer land exactly on 0, which
			// the == 0 check above needs.
			nowTimer = playTime - (Time.realtimeSinceStartup - startTimer);
			nowTimer = Mathf.Clamp(nowTimer, 0, playTime);
		}
		
		timer.text = FormatTime(nowTimer);
	}
	
	public string FormatTime(float time)
	{
	    // Example: 3.4567 gives "03 : 457" (3 s, 456.7 ms rounded); seconds wrap at 60, and a
	    // fraction that rounds to 1000 prints as "000".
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
	    if (fraction < 10)
	    {
	        milliSeconds = "00" + fraction;
		}else if (fraction < 100){
	        milliSeconds = "0" + fraction;
	    }else if (fraction < 1000){
	        milliSeconds = "" + fraction;
	    }else{
	        milliSeconds = "000";
	    }
	
	    return secondsText + " : " + milliSeconds;
	}
}
