/*
 * Runs a tapping mini-game: StartGame starts music, the clock and a self-rescheduling SpawnItem
 * chain that launches MG_5_1_Item objects from left or right spawn points. Items raise score when
 * tapped or call Lose; when nowTimer reaches zero, Update cancels spawning and turns score into
 * stars. Either end spawns a finish object and passes gameID, this object and the stars to its
 * EndMiniGame.
 */
using UnityEngine;

public class MG_5_1_MAIN : MonoBehaviour {
	
	public int gameID;
	public float playTime = 5;
	public float speed = 1;
	public GameObject[] spawnableItems;
	public GameObject[] spawnPointsSX;
	public GameObject[] spawnPointsDX;
	public float spawnPoints = 100f;
	public float spawnRange = 8f;
	
	public float SCORE_LOW = 12;
	public float SCORE_MID = 18;
	public float SCORE_HIGH = 24;
	
	public TextMesh timer;
	public GameObject finish;
	[HideInInspector]
	public int score;
	
	public AudioClip bgm;
	public float bgm_vol;
	
	private GameManager GM;
	private float startTimer;
	/// <summary>
	/// Public because MG_5_1_Item reads the time left to decide whether a tap speeds up the next
	/// spawn.
	/// </summary>
	public float nowTimer;
	public bool gameRunning;
	private int stars;
	
	// Use this for initialization
	void Start () {
		nowTimer = playTime;
		name = name.Replace("(Clone)", string.Empty);
		GM = GameObject.Find("MAIN_GROUP").GetComponent<GameManager>();
	}
	
	void StartGame ()
	{
		GM.GameMusic.volume = bgm_vol;
		GM.GameMusic.clip = bgm;
		GM.GameMusic.loop = true;
		GM.GameMusic_VOL = GM.GameMusic.volume;
		GM.GameMusic.Play();
		startTimer = Time.realtimeSinceStartup;
		gameRunning = true;
		Invoke("SpawnItem", 0.35f);
	}
	
	public void SpawnItem ()
	{
		// Random.Range on ints excludes the upper bound, so every index is valid for a non-empty
		// array.
		int itemChoice = Random.Range(0, spawnableItems.Length);
		GameObject thisItem = spawnableItems[itemChoice];
		
		// One roll in three (0 out of 0, 1, 2) spawns from spawnPointsSX with verse 1; otherwise
		// from spawnPointsDX with verse −1.
		if(Random.Range(0, 3) == 0){
			//Raro
			int spawnChoice = Random.Range(0, spawnPointsSX.Length);
			thisItem = (GameObject)Instantiate(thisItem, spawnPointsSX[spawnChoice].transform.position, Quaternion.identity);
			thisItem.GetComponent<MG_5_1_Item>().verse = 1; 
		}else{
			//Comune
			int spawnChoice = Random.Range(0, spawnPointsDX.Length);
			thisItem = (GameObject)Instantiate(thisItem, spawnPointsDX[spawnChoice].transform.position, Quaternion.identity);
			thisItem.GetComponent<MG_5_1_Item>().verse = -1;
		}
		
		thisItem.GetComponent<MG_5_1_Item>().main = this;
		// Each spawn schedules the next 0.9–1.1 s later until 1 s or less remains; taps on items
		// can pull it forward.
		if(nowTimer > 1f){
			Invoke("SpawnItem", 0.9f + Random.Range(0f, 0.2f));
		}
	}
	
	public void Lose ()
	{
		gameRunning = false;
		// Stops the pending spawn so no items appear after a loss; stars is passed as 0.
		CancelInvoke("SpawnItem");
		finish = (GameObject)Instantiate(finish, transform.position + new Vector3(0,0,0.9f), Quaternion.identity);
		finish.GetComponent<EndMiniGame>().gameID = gameID;
		finish.GetComponent<EndMiniGame>().miniGame = gameObject;
		finish.GetComponent<EndMiniGame>().stars = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(nowTimer == 0 && gameRunning == true){
			gameRunning = false;
			
			// Example with the defaults: a score of 20 passes 12 and 18 but not 24, giving 2
			// stars.
			if(score >= SCORE_LOW){
				stars = 1;
			}
			
			if(score >= SCORE_MID){
				stars = 2;
			}
			
			if(score >= SCORE_HIGH){
				stars = 3;
			}
			CancelInvoke("SpawnItem");
			Debug.Log("STARS: " + stars);
			finish = (GameObject)Instantiate(finish, transform.position + new Vector3(0,0,0.9f), Quaternion.identity);
			finish.GetComponent<EndMiniGame>().gameID = gameID;
			finish.GetComponent<EndMiniGame>().miniGame = gameObject;
			finish.GetComponent<EndMiniGame>().stars = stars;
		}
		
		if(gameRunning){
			// Clamping lets nowTimer reach exactly 0, which the time-up check needs.
			nowTimer = playTime - (Time.realtimeSinceStartup - startTimer);
			nowTimer = Mathf.Clamp(nowTimer, 0, playTime);
		}
		
		timer.text = FormatTime(nowTimer);
	}
	
	/// <summary>
	/// Same formatting as MG_4_4_MAIN.FormatTime; 0.05 s gives "00 : 050".
	/// </summary>
	public string FormatTime(float time)
	{
	    int intTime = (int) Mathf.Floor(time);
	    int seconds = intTime % 60;
	    
	    float fraction = time * 1000;
	    fraction = Mathf.RoundToInt(fraction % 1000);
	    
	    string secondsText = "";
	    
	    if (seconds < 10)
	    {
	        secondsText = "0" + seconds;
	    }else{
	        secondsText = "" + seconds;
	   	}
	       
	    string milliSeconds = "";
	    if (fraction < 10)
	    {
	        milliSeconds = "00" + fraction;
		}else if (fraction < 100){
	        milliSeconds = "0" + fraction;
	    }else if (fraction < 1000){
	        milliSeconds = "" + fraction;
	    }else{
	        milliSeconds = "000";
	    }
	
	    return secondsText + " : " + milliSeconds;
	}
}
