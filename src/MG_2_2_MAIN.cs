/*
 * Times a round of tapping animals. StartGame starts the music and the clock. Update counts down
 * from playTime and spawns the time-up screen at zero. SaveTimer, called by the items once all
 * animals are tapped, awards stars from the time left and spawns the finish screen. Either screen
 * receives gameID, this object and the stars.
 */
using UnityEngine;

public class MG_2_2_MAIN : MonoBehaviour {

public int gameID;
public float playTime = 15;
/// <summary>
/// Stars compare the seconds left, which never exceed playTime; with the defaults, one star needs
/// 12 s or more of the 15 left, so the round must end within 3 s.
/// </summary>
public float SCORE_LOW = 12f, SCORE_MID = 18f, SCORE_HIGH = 24f;
private float startTimer, nowTimer;
public TextMesh timer;
public GameObject timeIsUp, finish;
public float totalAnimals = 11;
private GameObject result; // IF YOU WIN, CREATE GAMEOBJECT

public AudioClip bgm;
public float bgm_vol;
	
	

private GameManager GM;

private bool gameRunning;
private int stars;

[HideInInspector]
public float animals;

void Start () {
		nowTimer = playTime; 
		name = name.Replace("(Clone)",string.Empty);
		GM = GameObject.Find("MAIN_GROUP").GetComponent<GameManager>();
}
	
void StartGame() {
		GM.GameMusic.volume = bgm_vol;
		GM.GameMusic.clip = bgm;
		GM.GameMusic.loop = true;
		GM.GameMusic_VOL = GM.GameMusic.volume;
		GM.GameMusic.Play();
		startTimer = Time.realtimeSinceStartup;
		gameRunning = true;
	}
	
void Update () {
		// IF THE PLAYER IS OUT OF TIME, RESET
		if(nowTimer == 0 && gameRunning) {
			// The clamp makes zero exact, so the equality test works. It runs before the timer
			// update, so the time-up screen appears one frame after the clock reaches zero.
			gameRunning = false;
			result = (GameObject)Instantiate(timeIsUp,transform.position + new Vector3(0, 0, 0.9f), Quaternion.identity);
			result.GetComponent<EndMiniGame>().gameID = gameID;
			result.GetComponent<EndMiniGame>().miniGame = gameObject;
			result.GetComponent<EndMiniGame>().stars = 0;
		}
		
		// CALCULATE THE TIME
		if(gameRunning) {
			// Time.realtimeSinceStartup is not affected by Time.timeScale, so the clock keeps
			// counting even when the time scale changes.
			nowTimer = playTime - (Time.realtimeSinceStartup - startTimer);
			nowTimer = Mathf.Clamp(nowTimer,0, playTime);
		}
		// SHOW THE TIME
		timer.text = FormatTime(nowTimer);
	}
	
	public void SaveTimer () {
		// A tap after the time-up screen changes nothing.
		if(result) return;

		gameRunning = false;
		
		// SET STARS RESULT
		if(nowTimer >= SCORE_LOW) {
			// Below SCORE_LOW, stars stays 0; with 13 s left only this first test passes, giving 1
			// star.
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
	}
	
	public string FormatTime(float time) {
		//converting float to Int
		int intTime = Mathf.FloorToInt (time);
		int intSeconds = intTime % 60;
		// Seconds wrap at 60 and milliseconds are rounded. So 7.25 reads 07 : 250, and 3.9996
		// rounds to 1000, which the last branch shows as 000.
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
