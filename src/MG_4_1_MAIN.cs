/*
 * Runs a timed race minigame. StartGame starts the shared background music and a realtime
 * countdown from playTime, and Update refreshes the countdown and its TextMesh every frame. The
 * player script ends the round by calling SaveTimer when it reaches the goal, or Lose on any other
 * collision. If the clock reaches zero first, Update spawns the time-is-up result with no stars.
 * Each ending clears gameRunning, which freezes the clock and the player's input, and passes the
 * game id, this object and the star count to the spawned EndMiniGame.
 */
using UnityEngine;

public class MG_4_1_MAIN : MonoBehaviour {
    public int gameID;
 	public TextMesh timer;
	public GameObject timeIsUp;
	public GameObject finish;
    
    public float playTime = 15f;
    public float SCORE_LOW = 12f;
    public float SCORE_MID = 18f;
    public float SCORE_HIGH = 24f;
	
	public AudioClip bgm;
	public float bgm_vol;
    
	GameManager GM;

	GameObject result;
	
	float startTimer;
	float nowTimer;
	
	public bool gameRunning;
	
	[HideInInspector]
	public float animals;
	
	// private = chiamabili soltanto in questo script
	int stars;

	// Use this for initialization
	void Start () {
		nowTimer = playTime;
		name = name.Replace("(Clone)", string.Empty); // Utile con oggetti riusabili 
		
		GM = GameObject.Find("MAIN_GROUP").GetComponent<GameManager>();
	}

    // void = non ritornano nulla ALL'ESTERNO
	void StartGame()
	{
		GM.GameMusic.volume = bgm_vol;
		GM.GameMusic.clip = bgm;
		GM.GameMusic.loop = true;
		GM.GameMusic_VOL = GM.GameMusic.volume;
		GM.GameMusic.Play();

		audio.Play();
		startTimer = Time.realtimeSinceStartup;
		gameRunning = true;
	}
	
	// Update is called once per frame
	void Update () {
		// Compares against exactly 0, which the Clamp below guarantees once time runs out, so the
		// end is detected on the frame after the clock hits zero.
		if(nowTimer == 0 && gameRunning)
		{
			gameRunning = false;
			result = (GameObject)Instantiate(timeIsUp, transform.position + new Vector3(0f, 0f, 0.9f), Quaternion.identity);
			result.GetComponent<EndMiniGame>().gameID = gameID;
			result.GetComponent<EndMiniGame>().miniGame = this.gameObject;
			result.GetComponent<EndMiniGame>().stars = 0;
		}
	
		if(gameRunning) { 
			// Uses realtime rather than scaled time, so changing Time.timeScale does not slow or
			// stop this countdown.
			nowTimer = playTime - (Time.realtimeSinceStartup - startTimer);
			nowTimer = Mathf.Clamp(nowTimer, 0, playTime);
		}
		timer.text = FormatTime(nowTimer);
	}
	
	public void SaveTimer()
	{
		audio.Stop();
		audio.Play();
		gameRunning = false;

		// More time left gives more stars. With the defaults, 13 s left passes only SCORE_LOW and
		// gives 1 star, while under 12 s leaves stars at its earlier value.
		if(nowTimer >= SCORE_LOW) { stars = 1; }
		if(nowTimer >= SCORE_MID) { stars = 2; }
		if(nowTimer >= SCORE_HIGH) { stars = 3; }
		
		Debug.Log("STARS: " + stars);
		
		result = (GameObject)Instantiate(finish, transform.position + new Vector3(0f, 0f, 0.9f), Quaternion.identity);
		result.GetComponent<EndMiniGame>().gameID = gameID;
		result.GetComponent<EndMiniGame>().miniGame = this.gameObject;
		result.GetComponent<EndMiniGame>().stars = stars;
	}
	
	public void Lose()
	{
		audio.Stop();
		audio.Play();

		gameRunning = false;
		result = (GameObject)Instantiate(finish, transform.position + new Vector3(0f, 0f, 0.9f), Quaternion.identity);
		result.GetComponent<EndMiniGame>().gameID = gameID;
		result.GetComponent<EndMiniGame>().miniGame = this.gameObject;
		result.GetComponent<EndMiniGame>().stars = 0;
	}

	public string FormatTime(float time) {
		// Example: 7.25 gives secondsOfMinute = 7 and milliseconds = 250, shown as "07 : 250".
		int intTime = (int)Mathf.Floor(time);
		// Minutes are dropped, so 75.5 would show as "15 : 500".
		int secondsOfMinute = intTime % 60;
		float milliseconds = time * 1000f;
		milliseconds = Mathf.RoundToInt(milliseconds % 1000f);
	    
		string seconds = string.Empty;
		if(secondsOfMinute < 10) { seconds = "0" + secondsOfMinute; }
		else { seconds = string.Empty + secondsOfMinute; }
	    
		string millisec = string.Empty;
		if(milliseconds < 10) { millisec = "00" + milliseconds; }
		else if(milliseconds < 100) { millisec = "0" + milliseconds; }
		else if(milliseconds < 1000) { millisec = string.Empty + milliseconds; }
		else { millisec = "000"; }
	    
		return seconds + " : " + millisec;
	}
}
