/*
 * Runs a timed dodge minigame. StartGame starts the shared music and a realtime countdown, then
 * two self-rescheduling Invoke chains begin. One spawns decoration items on alternating sides; the
 * other spawns poles that alternate left and right at a shrinking interval. The round ends when
 * the clock reaches zero in Update or when the player calls Lose. Both paths cancel the spawn
 * chains, compute stars from the remaining time and spawn the finish object with the game id, this
 * object and the stars.
 */
using UnityEngine;

public class MG_4_2_MAIN : MonoBehaviour {
    public int gameID;
    public float SCORE_HIGH;

	public GameObject spawnSX;
	public GameObject spawnDX;
	
	public GameObject spawnPoleSX;
	public GameObject spawnPoleDX;
	
	public GameObject poleSX;
	public GameObject poleDX;

	public GameObject poleSXtutorial;
	public GameObject poleDXtutorial;
	
	public GameObject[] spawnables;
	
	int spawnedPoles;
	
 	public TextMesh timer;
	public GameObject finish;

	public AudioClip bgm;
	public float bgm_vol;

	GameManager GM;
	
	public float playTime = 5f;
    public float SCORE_LOW = 5f;
    public float SCORE_MID = 2f;
    
	float startTimer;
	float nowTimer;
	
	float interval = 0.9f;
	float intervalGap = 0.004f;
	
	bool alternatedDeco;
	bool alternatedPole;
	
	public bool gameRunning;
	
	[HideInInspector]
	public int score;
	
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
		
		startTimer = Time.realtimeSinceStartup;
		gameRunning = true;
		Invoke("SpawnItem", 0.35f);
		Invoke("SpawnPole", 0.35f);
	}
	
	void SpawnItem() {
		int r = Random.Range(0, spawnables.Length);
		GameObject toSpawn = spawnables[r]; 
		
		Vector3 ranPos = new Vector3(Random.Range(-0.8f, 0.8f), Random.Range(-4f, 4f), 0);
		
		if(alternatedDeco) 
		{ Instantiate(toSpawn, spawnSX.transform.position + ranPos, Quaternion.identity); }
		else { Instantiate(toSpawn, spawnDX.transform.position + ranPos, Quaternion.identity); }
		
		// Random.Range(0, 3) returns 0, 1 or 2, so the side flips two times in three.
		if(Random.Range(0, 3) > 0) { alternatedDeco = !alternatedDeco; }
		
		Invoke("SpawnItem", 0.5f);
	}
	
	void SpawnPole() {
		if (alternatedPole) {
			// The first four poles, counts 0 to 3, use the tutorial prefabs.
			if(spawnedPoles < 4) { Instantiate(poleSXtutorial, spawnPoleSX.transform.position, Quaternion.identity); }
			else { Instantiate(poleSX, spawnPoleSX.transform.position, Quaternion.identity); }
		}
		else { 
			if(spawnedPoles < 4) { Instantiate(poleDXtutorial, spawnPoleDX.transform.position, Quaternion.identity);  }
			else  { Instantiate(poleDX, spawnPoleDX.transform.position, Quaternion.identity);  }
		}
		
		spawnedPoles++;
		alternatedPole = !alternatedPole;
		
		// No new pole is scheduled once 2 s or less remain. The interval drops by 0.004 from 0.9
		// per pole and stops shrinking near 0.2, after about 175 poles.
		if(nowTimer > 2f) { Invoke("SpawnPole", interval); }
		if(interval > 0.2f) interval -= intervalGap;
	}
	
	// Update is called once per frame
	void Update () {
		if(nowTimer == 0 && gameRunning)
		{
			gameRunning = false;
			CancelInvoke("SpawnItem");
			CancelInvoke("SpawnPole");
			
			GetStars();
			// The finish prefab field is replaced by its spawned instance.
			finish = (GameObject)Instantiate(finish, transform.position + new Vector3(0f, 0f, 0.9f), Quaternion.identity);
			finish.GetComponent<EndMiniGame>().gameID = gameID;
			finish.GetComponent<EndMiniGame>().miniGame = this.gameObject;
			finish.GetComponent<EndMiniGame>().stars = stars;
		}

		if(gameRunning) { 
			nowTimer = playTime - (Time.realtimeSinceStartup - startTimer);
			nowTimer = Mathf.Clamp(nowTimer, 0, playTime);
		}
		timer.text = FormatTime(nowTimer);
	}
	
	public void Lose() {
		gameRunning = false;
		CancelInvoke("SpawnItem");
		CancelInvoke("SpawnPole");
		GetStars();
		
		
		finish = (GameObject)Instantiate(finish, transform.position + new Vector3(0f, 0f, 0.9f), Quaternion.identity);
		finish.GetComponent<EndMiniGame>().gameID = gameID;
		finish.GetComponent<EndMiniGame>().miniGame = this.gameObject;
		finish.GetComponent<EndMiniGame>().stars = stars;
	}
	
	void GetStars() {
	
		// Fewer seconds left earns more stars, checked from the highest tier down. With SCORE_MID
		// 2 and SCORE_LOW 5, a round ending with 3.5 s left gives 1 star, provided SCORE_HIGH is
		// below 3.5. Above SCORE_LOW, stars keeps its earlier value.
		if(nowTimer <= SCORE_HIGH) { stars = 3; }
		else if(nowTimer <= SCORE_MID) { stars = 2; }
		else if(nowTimer <= SCORE_LOW) { stars = 1; }
		
		Debug.Log("STARS: " + stars);
	}
	
	public string FormatTime(float time) {
	// Shows whole seconds modulo 60 as two digits, then rounded milliseconds padded to three
	// digits, with a rounded value of 1000 shown as "000".
	int intTime = (int)Mathf.Floor(time);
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
