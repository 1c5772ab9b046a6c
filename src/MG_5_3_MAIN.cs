/*
 * Runs an ingredient-picking mini-game: once StartGame sets gameRunning, FixedUpdate slides the
 * ingredients row left while MG_5_3_Item taps change okItems and completion. EndGame runs when
 * completion reaches 5 or the row passes local x −16, then scores stars from okItems, highest
 * threshold first, and spawns the finish object.
 */
using UnityEngine;

public class MG_5_3_MAIN : MonoBehaviour {
	
	public int gameID;
	public float playTime = 15;
	
	public float SCORE_LOW = 12;
	public float SCORE_MID = 18;
	public float SCORE_HIGH = 24;
	
	public GameObject ingredients;
	[HideInInspector]
	public float okItems;
	[HideInInspector]
	public float completion;
	
	public GameObject finish;
	public AudioClip bgm;
	public float bgm_vol;
	
	private GameManager GM;
	private GameObject result;
	public bool gameRunning;
	private int stars;
	
	// Use this for initialization
	void Start () {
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
		gameRunning = true;
	}
	
	public void EndGame ()
	{
		gameRunning = false;
		result = (GameObject)Instantiate(finish, transform.position + new Vector3(0,0,0.9f), Quaternion.identity);
		if(okItems >= SCORE_HIGH){
			stars = 3;
		}else if(okItems >= SCORE_MID){
			stars = 2;
		}else if(okItems >= SCORE_LOW){
			stars = 1;
		}
		result.GetComponent<EndMiniGame>().gameID = gameID;
		result.GetComponent<EndMiniGame>().miniGame = gameObject;
		result.GetComponent<EndMiniGame>().stars = stars;
	}
	
	void FixedUpdate ()
	{
		if(gameRunning){
			ingredients.transform.position += new Vector3(-0.13f, 0, 0);
		}
		
		if(ingredients.transform.localPosition.x < -16){
			EndGame();
			// Moving the row to x 9999 keeps the −16 test false, so EndGame fires only once from
			// here.
			ingredients.transform.localPosition = new Vector3(9999,9999,9999);
		}
	}
}
