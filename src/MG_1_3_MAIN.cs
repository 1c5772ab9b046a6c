/*
 * Builds a staircase of step objects at Start, then runs a countdown in which MG_1_3_Player must
 * climb every step. StartGame starts the real-time clock and the music. Update counts down and
 * spawns a zero-star time-up result at zero. SaveTimer, called once the last step is climbed,
 * grades the seconds left into stars and spawns the finish result.
 */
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

		// Each step sits 2.0 to the right of and one prefab height above the last, with up to 0.3
		// of random sideways jitter; with 70 steps, i runs from 0 to 69.
		for(int i = 0; i < totalSteps; i++)
		{
			GameObject step = Instantiate(spawnableStep, new Vector3(stepX + Random.Range(-0.3f, 0.3f), stepY, stepZ), Quaternion.identity) as GameObject;
			stepX += 2.0f;
			stepY += spawnableStep.transform.localScale.y;
			// Parenting every step to stepGroup lets MG_1_3_Player slide the whole staircase by
			// moving that one object.
			step.transform.parent = stepGroup.transform;
		}

		// The finish goes where step 71 would be, 140 to the right of the group's start, with no
		// jitter.
		GameObject finishStep = Instantiate(spawnableFinish, new Vector3(stepX, stepY, stepZ), Quaternion.identity) as GameObject;
		finishStep.transform.parent = stepGroup.transform;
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
		// Clearing gameRunning here also stops MG_1_3_Player from taking taps, since it checks the
		// same flag.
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
		// For example, 1.5 seconds left shows "01 : 500".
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
