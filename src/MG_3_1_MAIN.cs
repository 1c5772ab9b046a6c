/*
 * Controls a win-or-lose minigame. When StartGame runs, it plays its looping music through the
 * shared GameManager audio source and marks the game as running. Win or Lose stops it and spawns a
 * result object offset 0.9 along z from the minigame, giving that object's EndMiniGame the game
 * id, this minigame and either 3 or 0 stars.
 */
using UnityEngine;

public class MG_3_1_MAIN : MonoBehaviour {
    public int gameID;
	public bool gameRunning;
	public AudioClip bgm;
	public float bgm_vol;
    
	GameManager GM;

	public GameObject youWin;
	public GameObject youLose;
	
	
    // private = chiamabili soltanto in questo script
    private int stars;

	// Use this for initialization
	void Start () {
		// Requires a scene object named MAIN_GROUP that has a GameManager, because StartGame
		// dereferences GM without checking it.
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
		
		gameRunning = true;
		name = "MG_5_1_GAME";
	}


	// public = chiamabili o essere letti anche dagli altri script
	public void Win()
	{
		gameRunning = false;
		// The prefab field is replaced by the spawned instance.
		youWin = (GameObject)Instantiate(youWin, transform.position + new Vector3(0f, 0f, 0.9f), Quaternion.identity);
		youWin.GetComponent<EndMiniGame>().gameID = gameID;
		youWin.GetComponent<EndMiniGame>().miniGame = this.gameObject;
		youWin.GetComponent<EndMiniGame>().stars = 3;
	}
	
	public void Lose()
	{
		gameRunning = false;
		youLose = (GameObject)Instantiate(youLose, transform.position + new Vector3(0f, 0f, 0.9f), Quaternion.identity);
		youLose.GetComponent<EndMiniGame>().gameID = gameID;
		youLose.GetComponent<EndMiniGame>().miniGame = this.gameObject;
		youLose.GetComponent<EndMiniGame>().stars = 0;
	}
}
