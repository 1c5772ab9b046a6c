using UnityEngine;

public class MG_1_3_MAIN : MonoBehaviour {

	public int gameID;
	public GameObject spawnableStep;
	public GameObject spawnableFinish;
	public GameObject stepGroup;
	public TextMesh timer;
	public GameObject timeIsUp;
	public GameObject finish;
	public AudioClip bgm;
	public float bgm_vol;

	public float playTime = 5;
	public float totalSteps = 70;
	public float SCORE_LOW = 1.3f;
	public float SCORE_MID = 1.9f;
	public float SCORE_HIGH = 2.5f;

	GameManager GM;
	GameObject result;
	float startTimer;
	float nowTimer;
	public bool gameRunning;
	int stars;
    
	void Start()
	{
		nowTimer = playTime;
		name = name.Replace("(Clone)", string.Empty);
		GM = GameObject.Find("MAIN_GROUP").GetComponent<GameManager>();

		float stepX = stepGroup.transform.position.x;
		float stepY = stepGroup.transform.position.y;
		float stepZ = stepGroup.transform.position.z;

		// Each step is 2 units right and one step height up, with a small random x jitter; the
		// finish lands where a step after the last would.
		for(int PX = 0; PX < totalSteps; PX++)
		{
			GameObject STEP = Instantiate(spawnableStep, new Vector3(stepX + Random.Range(-0.3f, 0.3f), stepY, stepZ), Quaternion.identity) as GameObject;
			stepX += 2.0f;
			stepY += spawnableStep.transform.localScale.y;
			STEP.transform.parent = stepGroup.transform;
		}

		GameObject STF = Instantiate(spawnableFinish, new Vector3(stepX, stepY, stepZ), Quaternion.identity) as GameObject;
		STF.transform.parent = stepGroup.transform;
	}

	void StartGame ()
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
		if(nowTimer == 0 && gameRunning)
		{
			gameRunning = false;
			result = Instantiate(timeIsUp, transform.position + new Vector3(0, 0, 0.9f), Quaternion.identity) as GameObject;
			result.GetComponent<EndMiniGame>().gameID = gameID;
			result.GetComponent<EndMiniGame>().miniGame = gameObject;
			result.GetComponent<EndMiniGame>().stars = 0;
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
		gameRunning = false;

		// Same overwriting order as game one: with defaults, a finish with at least 2.5 seconds
		// left gets 3 stars.
		if(nowTimer > SCORE_LOW)
		{ stars = 1; }
		if(nowTimer >= SCORE_MID)
		{ stars = 2; }
		if(nowTimer >= SCORE_HIGH)
		{ stars = 3; }

		Debug.Log("STARS: " + stars);
		
		result = Instantiate(finish, transform.position + new Vector3(0, 0, 0.9f), Quaternion.identity) as GameObject;
		result.GetComponent<EndMiniGame>().gameID = gameID;
		result.GetComponent<EndMiniGame>().miniGame = gameObject;
		result.GetComponent<EndMiniGame>().stars = stars;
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
