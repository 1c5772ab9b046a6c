/*
 * Times how long the surfer stays up. StartGame unfreezes the surfer and starts the clock and the
 * music. Update counts down, and at zero it freezes the surfer and spawns a three-star result.
 * SaveTimer, called when the surfer falls, stops the music and grades the time still left, where
 * fewer seconds left means more stars.
 */
using UnityEngine;

public class MG_1_2_MAIN : MonoBehaviour {

	public int gameID;
	public GameObject finish;
	public GameObject surfer;
	public TextMesh timer;
	public AudioClip bgm;
	public float bgm_vol;
	
	public float playTime = 10;
	public float bendLimit = 70;
	public float SCORE_LOW = 2.5f;
	public float SCORE_MID = 1.9f;
	public float SCORE_HIGH = 1.3f;
	
	GameManager GM;
	float startTimer;
	[HideInInspector] public float nowTimer;
	bool gameRunning;
	int stars;


	void Start()
	{
		nowTimer = playTime;
		name = name.Replace("(Clone)", string.Empty);
		GM = GameObject.Find("MAIN_GROUP").GetComponent<GameManager>();
	}

	void StartGame() 
	{ 
		surfer.GetComponent<MG_1_2_Player>().freeze = false;

		// Backdating the start by one second makes the clock open at playTime minus one, for
		// example 9 with the default 10.
		startTimer = Time.realtimeSinceStartup - 1.0f;
		gameRunning = true;
		GM.GameMusic.volume = bgm_vol;
		GM.GameMusic.clip = bgm;
		GM.GameMusic.loop = true;
		GM.GameMusic_VOL = GM.GameMusic.volume;
		GM.GameMusic.Play();
	}

	void Update()
	{
		if(nowTimer == 0 && gameRunning)
		{
			gameRunning = false;

			MG_1_2_Player player = surfer.GetComponent<MG_1_2_Player>();
			player.freeze = true;
			player.gameEnd = true;

			// Making the body kinematic stops physics from moving the surfer once time runs out.
			surfer.rigidbody.isKinematic = true;
			finish = Instantiate(finish, transform.position + new Vector3(0, 0, 0.9f), Quaternion.identity) as GameObject;
			finish.GetComponent<EndMiniGame>().gameID = gameID;
			finish.GetComponent<EndMiniGame>().miniGame = gameObject;
			finish.GetComponent<EndMiniGame>().stars = 3;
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
		GM.GameMusic_VOL = 0;
		GM.GameMusic.volume = 0;
		GM.GameMusic.Stop();

		gameRunning = false;
		
		// Checks run from loosest to strictest and each overwrites the last. With the defaults,
		// 2.0 seconds left gives 1 star, 1.0 gives 3, and more than 2.5 leaves stars at its
		// starting 0.
		if(nowTimer <= SCORE_LOW)
		{ stars = 1; }
		if(nowTimer <= SCORE_MID)
		{ stars = 2; }
		if(nowTimer <= SCORE_HIGH)
		{ stars = 3; }
		
		Debug.Log("STARS: " + stars);
		
		finish = Instantiate(finish, transform.position + new Vector3(0, 0, 0.9f), Quaternion.identity) as GameObject;
		finish.GetComponent<EndMiniGame>().gameID = gameID;
		finish.GetComponent<EndMiniGame>().miniGame = gameObject;
		finish.GetComponent<EndMiniGame>().stars = stars;
	}

	/// <summary>
	/// Uses the same layout as the other games: 0.05 seconds left prints "00 : 050".
	/// </summary>
	public string FormatTime(float time)
	{
		int intTime = (int)Mathf.Floor(time);
		
		int secondsOfMinute = intTime % 60;
		
		float milliseconds = time * 1000;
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
