/*
 * Runs a survival round. StartGame starts the real-time clock and the music and schedules
 * SpawnItem, which drops a prefab from the left or right spawn point and may reschedule itself.
 * Reaching zero stops spawning, fades the player's audio and grades the result, while Lose ends
 * the round early. Both paths use GetStars and spawn the finish result with the game ID, this
 * object and the stars.
 */
using UnityEngine;

public class MG_1_4_MAIN : MonoBehaviour {

	public int gameID;

	public GameObject playerObj;

	public GameObject spawnSX;
	public GameObject spawnDX;
	
	public GameObject[] spawnableSX;
	public GameObject[] spawnableDX;

	public float playTime = 5;
	public TextMesh timer;

	public GameObject finish;
	
	public float SCORE_LOW = 5;
	public float SCORE_MID = 2;
	public float SCORE_HIGH;

	public AudioClip bgm;
	public float bgm_vol;

	GameManager GM;
	float startTimer;
	float nowTimer;
	bool alternated;
	public bool gameRunning;
	int stars;

	float interval = 1.5f;
	float intervalGap = 0.002f;

	void Start()
	{
		nowTimer = playTime;
		name.Replace("(Clone)", string.Empty);
		GM = GameObject.Find("MAIN_GROUP").GetComponent<GameManager>();
	}
    
	void StartGame()
    {
		startTimer = Time.realtimeSinceStartup;
		gameRunning = true;

		Invoke("SpawnItem", 0.35f);
	
		GM.GameMusic.volume = bgm_vol;
		GM.GameMusic.clip = bgm;
		GM.GameMusic.loop = true;
		GM.GameMusic_VOL = GM.GameMusic.volume;
		GM.GameMusic.Play();
    }

	void SpawnItem()
	{
		GameObject OBJSPAWN;

		// Left items are turned 180 degrees about Y, and items tilt 5 or -5 degrees about X
		// depending on side; all are parented to this object.
		if(alternated)
		{
			int rand = Random.Range(0, spawnableSX.Length);
			OBJSPAWN = spawnableSX[rand];
			GameObject OBJ = Instantiate(OBJSPAWN, spawnSX.transform.position, Quaternion.identity) as GameObject;
			OBJ.transform.localEulerAngles = new Vector3(5, 180, 0);
			OBJ.transform.parent = transform;
		}
		else
		{
			int rand = Random.Range(0, spawnableDX.Length);
			OBJSPAWN = spawnableDX[rand];
			GameObject OBJ = Instantiate(OBJSPAWN, spawnDX.transform.position, Quaternion.identity) as GameObject;
			OBJ.transform.localEulerAngles = new Vector3(-5, 0, 0);
			OBJ.transform.parent = transform;
		}
		
		// Values 1 to 3 switch sides, so the side changes with a 3 in 4 chance.
		int randh = Random.Range(0, 4);
		if(randh > 0)
		{ alternated = !alternated; }

		// SpawnItem reschedules only while more than 4.5 seconds remain. With playTime 5, the
		// first call at 0.35 s schedules one more 1.5 s later, and that call, with about 3.15
		// seconds left, ends the chain.
		if(nowTimer > 4.5f)
		{
			Invoke("SpawnItem", interval);
		}

		// The gap shrinks by 0.002 per spawn, down to a floor near 0.2.
		if(interval > 0.2f)
		{ interval -= intervalGap; }
	}
	

	void Update()
	{
		if(nowTimer == 0 && gameRunning)
		{
			gameRunning = false;
			CancelInvoke("SpawnItem");
			// FadeAudio repeats at 1/60 second intervals.
			playerObj.GetComponent<MG_1_4_Player>().InvokeRepeating("FadeAudio", 0.01f, 0.01666666f);

			GetStars();

			finish = Instantiate(finish, transform.position + new Vector3(0, 0, 0.9f), Quaternion.identity) as GameObject;
			finish.GetComponent<EndMiniGame>().gameID = gameID;
			finish.GetComponent<EndMiniGame>().miniGame = gameObject;
			finish.GetComponent<EndMiniGame>().stars = stars;
		}
		
		if(gameRunning)
		{
			nowTimer = playTime - (Time.realtimeSinceStartup - startTimer);
			nowTimer = Mathf.Clamp(nowTimer, 0, playTime);
		}
		timer.text = FormatTime(nowTimer);
	}

	public void Lose()
	{
		gameRunning = false;

		CancelInvoke("SpawnItem");
		
		GetStars();
		
		finish = Instantiate(finish, transform.position + new Vector3(0, 0, 0.9f), Quaternion.identity) as GameObject;
		finish.GetComponent<EndMiniGame>().gameID = gameID;
		finish.GetComponent<EndMiniGame>().miniGame = gameObject;
		finish.GetComponent<EndMiniGame>().stars = stars;
	}

	void GetStars()
	{
		// Thresholds are checked from strictest to loosest. With the defaults, time-up at 0 gives
		// 3 stars, losing with 1.5 left gives 2, and losing with 4 left gives 1.
		if(nowTimer <= SCORE_HIGH)
		{ stars = 3; }
		else if(nowTimer <= SCORE_MID)
		{ stars = 2; }
		else if(nowTimer <= SCORE_LOW)
		{ stars = 1; }
		
		Debug.Log("STARS: " + stars);
	}
	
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
