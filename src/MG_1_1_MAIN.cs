/*
 * Runs one timed round. Start resets the countdown and finds the shared GameManager. StartGame
 * records a real-time start and takes over the GameManager's music source. Update counts down,
 * shows the time and spawns a time-up result when the clock reaches zero. SaveTimer, called when
 * the player reaches the finish, instead grades the time left into stars and spawns the finish
 * result, passing it the game ID, this object and the stars.
 */
using UnityEngine;

public class MG_1_1_MAIN : MonoBehaviour {

	public int gameID;
	public GameObject finish;
	public GameObject timeUp;
	public TextMesh timer;
	public AudioClip bgm;
	public float bgm_vol;
	
	public float playTime = 10;
	public float SCORE_LOW = 1.3f;
	public float SCORE_MID = 1.9f;
	public float SCORE_HIGH = 2.5f;
	
	GameManager GM;
	float startTimer;
	[HideInInspector] public float nowTimer;
	public bool gameRunning;
	int stars;


	void Start()
	{
		nowTimer = playTime;
		// Instantiated copies get "(Clone)" appended, so stripping it restores the plain name.
		name = name.Replace("(Clone)", string.Empty);
		GM = GameObject.Find("MAIN_GROUP").GetComponent<GameManager>();
	}

	void StartGame() 
	{ 
		// Uses real time rather than scaled game time, so the countdown ignores Time.timeScale.
		startTimer = Time.realtimeSinceStartup;
		gameRunning = true;
		GM.GameMusic.volume = bgm_vol;
		GM.GameMusic.clip = bgm;
		GM.GameMusic.loop = true;
		GM.GameMusic_VOL = GM.GameMusic.volume;
		GM.GameMusic.Play();
	}

	void Update()
	{
		// The clamp below lets nowTimer reach exactly 0, so this equality can fire. It runs before
		// the recompute, one frame after the clock hits zero, and clearing gameRunning keeps it to
		// a single spawn.
		if(nowTimer == 0 && gameRunning)
		{
			gameRunning = false;
			finish = Instantiate(timeUp, transform.position + new Vector3(0, 0, 0.9f), Quaternion.identity) as GameObject;
			finish.GetComponent<EndMiniGame>().gameID = gameID;
			finish.GetComponent<EndMiniGame>().miniGame = gameObject;
			finish.GetComponent<EndMiniGame>().stars = 0;
		}
		
		if(gameRunning)
		{
			nowTimer = playTime - (Time.realtimeSinceStartup - startTimer);
			nowTimer = Mathf.Clamp(nowTimer, 0, playTime);
		}
		timer.text = FormatTime(nowTimer);
	}

	public void SaveTimer()
	{
		// Reaching the finish after the clock has stopped changes nothing.
		if(!gameRunning) return;
		gameRunning = false;

		// Checks run from loosest to strictest and each overwrites the last. With the defaults,
		// 2.0 seconds left gives 2 stars and 1.5 gives 1.
		if(nowTimer > SCORE_LOW)
		{ stars = 1; }
		if(nowTimer >= SCORE_MID)
		{ stars = 2; }
		if(nowTimer >= SCORE_HIGH)
		{ stars = 3; }

		Debug.Log("STARS: " + stars);

		finish = Instantiate(finish, transform.position + new Vector3(0, 0, 0.9f), Quaternion.identity) as GameObject;
		finish.GetComponent<EndMiniGame>().gameID = gameID;
		finish.GetComponent<EndMiniGame>().miniGame = gameObject;
		finish.GetComponent<EndMiniGame>().stars = stars;
	}

	public string FormatTime(float time)
	{
		// Seconds wrap at 60; for example, 7.25 gives "07" and 250 milliseconds, shown as "07 :
		// 250".
		int intTime = (int)Mathf.Floor(time);

		int secondsOfMinute = intTime % 60;

		float milliseconds = time * 1000;
		// A remainder such as 999.6 rounds to 1000 and falls through to the last branch below,
		// which prints "000".
		milliseconds = Mathf.RoundToInt(milliseconds % 1000);
		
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
