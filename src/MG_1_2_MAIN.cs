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

		// Starting one second back takes a second off the clock at once: 10 shows as about 9.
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
		// In this game surviving to zero is the win, worth 3 stars; the surfer is frozen and made
		// kinematic so it stops moving.
		if(nowTimer == 0 && gameRunning)
		{
			gameRunning = false;

			MG_1_2_Player IX = surfer.GetComponent<MG_1_2_Player>();
			IX.freeze = true;
			IX.gameEnd = true;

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
		// Falling off stops the music immediately.
		GM.GameMusic_VOL = 0;
		GM.GameMusic.volume = 0;
		GM.GameMusic.Stop();

		gameRunning = false;
		
		// Here less time left means longer balance: with the defaults, 2.0 left gives 1 star, 1.5
		// gives 2, 1.0 gives 3; above 2.5 stars stays 0.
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

	public string FormatTime(float time)
	{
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
