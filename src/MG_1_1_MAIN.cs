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
		name = name.Replace("(Clone)", string.Empty);
		GM = GameObject.Find("MAIN_GROUP").GetComponent<GameManager>();
	}

	void StartGame() 
	{ 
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
		// Exact zero is reachable because the timer is clamped below; the time-up result is
		// spawned once since gameRunning is cleared first.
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
			// Real time is used, so the countdown ignores Time.timeScale.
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

		// The spawned copy replaces the field, so a second call would clone the result instead of
		// the original prefab.
		finish = Instantiate(finish, transform.position + new Vector3(0, 0, 0.9f), Quaternion.identity) as GameObject;
		finish.GetComponent<EndMiniGame>().gameID = gameID;
		finish.GetComponent<EndMiniGame>().miniGame = gameObject;
		finish.GetComponent<EndMiniGame>().stars = stars;
	}

	public string FormatTime(float time)
	{
		// Example: 7.25 gives "07 : 250"; minutes are dropped, so only the seconds within the
		// minute are shown.
		int i_TS1 = (int)Mathf.Floor(time);

		int i_TS2 = i_TS1 % 60;

		float f_TS3 = time * 1000;
		f_TS3 = Mathf.RoundToInt(f_TS3 % 1000);
		
		string STR1 = string.Empty;
		if(i_TS2 < 10) { STR1 = "0" + i_TS2; }
		else { STR1 = string.Empty + i_TS2; }
		
		string STR2 = string.Empty;
		if(f_TS3 < 10) { STR2 = "00" + f_TS3; }
		else if(f_TS3 < 100) { STR2 = "0" + f_TS3; }
		else if(f_TS3 < 1000) { STR2 = string.Empty + f_TS3; }
		else { STR2 = "000"; }
		
		string STR3 = STR1 + " : " + STR2;
		return STR3;
	}
	
}
