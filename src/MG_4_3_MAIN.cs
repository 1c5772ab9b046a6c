/*
 * Runs a timed slicing minigame. StartGame plays a gong, starts a realtime countdown and begins a
 * self-rescheduling SpawnItem chain that launches random items upward from evenly spaced slots.
 * Items raise score when cut. When the clock reaches zero, Update converts score to stars, stops
 * spawning and spawns the finish object with the game id, this object and the stars.
 */
using UnityEngine;

public class MG_4_3_MAIN : MonoBehaviour {
	public int gameID;

    public AudioClip swordOut;
    public AudioClip gong;
    
	public GameObject[] spawnableItems;

 	public TextMesh timer;
	public GameObject finish;

	[HideInInspector]
	public int score;
	
	public float playTime = 5f;
	public float speed = 1f;
	
    public float SCORE_LOW = 12f;
    public float SCORE_MID = 18f;
    public float SCORE_HIGH = 24f;
    
    public float spawnPoints = 100f;
    public float spawnRange = 8f;
    
	float startTimer;
	float nowTimer;
	
	public bool gameRunning;
	
	// private = chiamabili soltanto in questo script
	int stars;

	// Use this for initialization
	void Start () {
        audio.PlayOneShot(swordOut);
		nowTimer = playTime;
		name = name.Replace("(Clone)", string.Empty); // Utile con oggetti riusabili 
	}

    // void = non ritornano nulla ALL'ESTERNO
	void StartGame()
	{
		audio.PlayOneShot(gong);
		startTimer = Time.realtimeSinceStartup;
		gameRunning = true;
		
		Invoke("SpawnItem", 0.35f);
	}
	
	void SpawnItem() {
		// Slots are evenly spaced across plus or minus spawnRange. With the defaults the gap is
		// 16/99, about 0.16, so slot 0 sits at -8 and slot 99 at +8.
		float interval = spawnRange * 2 / (spawnPoints - 1);
		float spawnPoint = interval * (int) (Random.Range(0, spawnPoints)) - spawnRange;
		
		int i = Random.Range(0, spawnableItems.Length);
		GameObject spawned = (GameObject)Instantiate(spawnableItems[i], new Vector3(spawnPoint, transform.position.y - 12, transform.position.z + 13), Quaternion.identity);
		// Each item gets a reference to main so it can add to score when cut.
		spawned.GetComponent<MG_4_3_Item>().main = this;
		spawned.rigidbody.AddForce(new Vector3(Random.Range(-100, 100), Random.Range(400f, 600f) * speed, 0));
		spawned.rigidbody.AddTorque(new Vector3(0,0,Random.Range(-10, 10)));
		
		// Spawning stops once 1.5 s or less remain, and the 0.6 s repeat never shrinks.
		if(nowTimer > 1.5f) { Invoke("SpawnItem", 0.6f); }
	}
	
	
	// Update is called once per frame
	void Update () {
		if(nowTimer == 0 && gameRunning)
		{
			gameRunning = false;
			
			// Higher tiers overwrite lower ones. A score of 20 with the defaults passes 12 and 18
			// but not 24, giving 2 stars; below 12, stars stays 0.
			if(score >= SCORE_LOW) { stars = 1; }
			if(score >= SCORE_MID) { stars = 2; }
			if(score >= SCORE_HIGH) { stars = 3; }
			CancelInvoke("SpawnItem");
			
			Debug.Log("STARS: " + stars);
		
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
	
	public string FormatTime(float time) {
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
