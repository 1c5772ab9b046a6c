using UnityEngine;

/// <summary>
/// Timed puzzle; stars depend on the time left when the last piece is placed.
/// </summary>
public class MG_1_5_MAIN : MonoBehaviour {
	
	
	public int gameID;
	/// <summary>
	/// Stars compare time left, so a higher threshold is stricter. With the defaults, 1.3 s or more
	/// left gives 1 star and 2.5 s or more gives 3, so the thresholds may need adjusting together.
	/// </summary>
	public float playTime = 5, SCORE_LOW = 1.3f, SCORE_MID = 1.9f, SCORE_HIGH = 2.5f;
	private float startTimer, nowTimer;
	public TextMesh timer;
	public int pieces = 8;
	[HideInInspector]
	public int placedPieces;
	
	[HideInInspector]
	public int score;
	
	private GameObject result; // IF YOU WIN, CREATE GAMEOBJECT
	public GameObject timeIsUp, finish;
	
	public AudioClip bgm;
	public float bgm_vol;
	
	private float alpha = -1.0f;
	private GameManager GM;
	public bool  gameRunning;
	private int stars;
	
	void Start () {
		nowTimer = playTime; 
		name = name.Replace("(Clone)",string.Empty);
		GM = GameObject.Find("MAIN_GROUP").GetComponent<GameManager>();
	}
	
	void StartGame() {
		startTimer = Time.realtimeSinceStartup;
		gameRunning = true;
		
		GM.GameMusic.volume = bgm_vol;
		GM.GameMusic.clip = bgm;
		GM.GameMusic.loop = true;
		GM.GameMusic_VOL = GM.GameMusic.volume;
		GM.GameMusic.Play();
	}
	
	void Update () {

		if(alpha >=0 && alpha < 1)
	{
		   alpha += 0.02f;
		}

		// IF THE PLAYER IS OUT OF TIME, RESET
		if(nowTimer == 0 && gameRunning) {
			gameRunning = false;
			result = (GameObject)Instantiate(timeIsUp,transform.position + new Vector3(0, 0, 0.9f), Quaternion.identity);
			result.GetComponent<EndMiniGame>().gameID = gameID;
			result.GetComponent<EndMiniGame>().miniGame = gameObject;
			result.GetComponent<EndMiniGame>().stars = 0;
			result.GetComponent<EndMiniGame>().isStop = true;
		}
		else if(placedPieces == pieces && gameRunning) {
	        alpha =0;
			gameRunning = false;
			
			// SET STARS RESULT
			if(nowTimer >= SCORE_LOW) {
				stars = 1;
			}
			
			if(nowTimer >= SCORE_MID) {
				stars = 2;
			}
			
			if(nowTimer >= SCORE_HIGH) {
				stars = 3;
			}
			
			Debug.Log("STARS: " + stars);
			
			result = (GameObject)Instantiate(finish,transform.position + new Vector3(0, 0, 0.9f), Quaternion.identity);
			// SEND GAMEID TO DETERMINATE THE PREFAB WE DESTROY
			result.GetComponent<EndMiniGame>().gameID = gameID;
			result.GetComponent<EndMiniGame>().miniGame = gameObject;
			result.GetComponent<EndMiniGame>().stars = stars;
			result.GetComponent<EndMiniGame>().isStop = true;

		}
		
		// CALCULATE THE TIME
		if(gameRunning) {
			// Uses real time, so the clock keeps running even when Time.timeScale is changed.
			nowTimer = playTime - (Time.realtimeSinceStartup - startTimer);
			nowTimer = Mathf.Clamp(nowTimer,0, playTime);
		}
		// SHOW THE TIME
		timer.text = FormatTime(nowTimer);
	}
	
	/// <summary>
	/// Gives whole seconds and milliseconds; 4.2567 shows as "04 : 257". Minutes are never shown.
	/// </summary>
	public string FormatTime(float time) {
		//converting float to Int
		int intTime = Mathf.FloorToInt (time);
		int intSeconds = intTime % 60;
		float fraction = time * 1000;
		fraction = Mathf.RoundToInt(fraction%1000);
		
		string zeroSeconds=string.Empty;
		if(intSeconds<10) 
			zeroSeconds = "0"+intSeconds;
		else
			zeroSeconds = string.Empty+intSeconds;
		
		string zeroFraction =string.Empty;
		if (fraction < 10)
			zeroFraction = "00" + fraction;
		else if (fraction < 100)
			zeroFraction = "0" + fraction;
		else if (fraction < 1000)
			zeroFraction = string.Empty + fraction;
		else
			zeroFraction = "000";
			
		return zeroSeconds+" : "+zeroFraction;
	}
}
