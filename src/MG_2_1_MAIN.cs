/*
 * Runs the shell game. StartGame opens one random cup to show the reward, then timed Invoke calls
 * close it and shuffle the cups totalSwaps times. Each shuffle gives every cup a distinct place
 * from places. After the last shuffle Guess enables selection; a cup's click then calls StopGuess
 * and Win or Lose, which spawn an end screen carrying gameID and stars. hiddenItem is kept beside
 * the winning cup every frame and destroyed with this object.
 */
using UnityEngine;
using System.Collections;

public class MG_2_1_MAIN : MonoBehaviour {
	
	private GameManager GM;
	public int gameID;
	public float speed = 1;
	public Transform[] cups; // THE CUP GAMEOBJECT
	public Transform[] places;
	public Texture2D openTomb, closedTomb;
	public int totalSwaps = 7;
	private int stars, swaps;
	public GameObject spawnableItem;

	private GameObject winningCupObject;
	[HideInInspector]
	public GameObject hiddenItem;

	public AudioClip bgm;
	public AudioClip shuffleSFX, open, close;
	public float bgm_vol;

	public GameObject youWin, youLose;
	
	void Start () {
		name = name.Replace("(Clone)",string.Empty);
		GM = GameObject.Find("MAIN_GROUP").GetComponent<GameManager>();
	}
	
	void StartGame() {
		GM.GameMusic.volume = bgm_vol;
		GM.GameMusic.clip = bgm;
		GM.GameMusic.loop = true;
		GM.GameMusic_VOL = GM.GameMusic.volume;
		GM.GameMusic.Play();
		
		// INIT THE MINIGAME: SELECT RANDOM SWAPPER
		int rand = Random.Range(0, cups.Length);
		
		// Only the cup at index rand is opened and marked isWinner, and the reward is spawned for
		// it.
		for(int i = 0; i < cups.Length; i++) {
			if(i == rand) {
				audio.volume = 0.4f;
				audio.PlayOneShot(open);
				Transform currentCup = cups[i];
				currentCup.renderer.material.mainTexture = openTomb;
				// ADD HIDDEN REWARD TO HIDDEN SPOT
				hiddenItem = (GameObject)Instantiate(spawnableItem);
				currentCup.GetComponent<MG_2_1_Item>().isWinner = true;
				winningCupObject = currentCup.gameObject;
			}
		}
		// The reward stays visible for 2.3 s, and the first shuffle starts 0.5 s after the cup
		// closes.
		Invoke("CloseTomb", 2.3f);
		Invoke("Shuffle", 2.8f);
	}
	
	private void CloseTomb() {
		audio.volume = 0.8f;
		audio.PlayOneShot(close);
		hiddenItem.renderer.enabled = false;
		winningCupObject.renderer.material.mainTexture = closedTomb;	
	}
	
	private void Shuffle() {
		audio.volume = Random.Range(0.4f, 0.8f);
		audio.pitch = Random.Range(0.9f, 1.1f);
		audio.PlayOneShot(shuffleSFX);
		
		// Each call copies places into a free list and removes every place once it is chosen, so
		// no two cups get the same spot; places needs at least as many entries as cups.
		var freePlaces = new ArrayList();
		
		foreach (Transform p in places) {
			freePlaces.Add(p);
		}
		
		foreach (Transform cup in cups) {
			MG_2_1_Item iScript = cup.GetComponent<MG_2_1_Item>();
			int rand = Random.Range(0, freePlaces.Count);
			// assignedPos holds the index a cup drew from this shrinking list. A draw equal to it
			// moves one step up or down with wraparound, so with 3 free places a draw of 2 becomes
			// 0 or 1.
			if(rand == iScript.assignedPos) {
				// SE LA POSIZIONE E' UGUALE ALLA PRESENTE PRENDI UNA DELLE DUE POSIZIONI ADIACENTI
				if(Random.Range(0, 2) == 0) {
					rand++;
					if(rand >= freePlaces.Count) {
						rand = 0;
					}
				}
				else {
					rand--;
					if(rand < 0) {
						rand = freePlaces.Count-1;
					}
				}
			}
			Transform newPlace = (Transform)(freePlaces[rand]);
			float newPlacePosX = newPlace.position.x;
			freePlaces.RemoveAt(rand);
			
			iScript.targetPosX = newPlacePosX;
			iScript.assignedPos = rand;
		}

		swaps++;
		
		if(swaps < totalSwaps) {
			// Later shuffles are spaced 0.7/speed seconds apart, so speed 2 gives 0.35 s; the cups
			// also ease faster by the same factor.
			Invoke("Shuffle", 0.7f/speed);
		}
		else {
			Invoke("Guess", 1.5f);
		}
		
	}
	
	void LateUpdate () {
		// POSIZIONA L'OGGETTO NASCOSTO
		
		if(hiddenItem) {
			// The reward follows the winning cup at a fixed offset, set here after the cups have
			// moved this frame.
			hiddenItem.transform.position = winningCupObject.transform.position + new Vector3(1.15f, 0.003f, -0.02f);
		}
	}

	public void Win () {
		audio.volume = 0.4f;
		audio.PlayOneShot(open);
		// The field is overwritten with the spawned copy, and a win always sends 3 stars.
		youWin = (GameObject)Instantiate(youWin,transform.position + new Vector3(0, 0, 0.9f), Quaternion.identity);
		youWin.GetComponent<EndMiniGame>().gameID = gameID;
		youWin.GetComponent<EndMiniGame>().miniGame = gameObject;
		youWin.GetComponent<EndMiniGame>().stars = 3;
	}
	
	public void Lose() {
		audio.PlayOneShot(open);
		youLose = (GameObject)Instantiate(youLose,transform.position + new Vector3(0, 0, 0.9f), Quaternion.identity);
		youLose.GetComponent<EndMiniGame>().gameID = gameID;
		youLose.GetComponent<EndMiniGame>().miniGame = gameObject;
		youLose.GetComponent<EndMiniGame>().stars = 0;
	}
	
	private void Guess() {
		foreach (Transform cup in cups) {
			cup.GetComponent<MG_2_1_Item>().canSelect = true;
		}
	}
	
	public void StopGuess () {
		foreach (Transform cup in cups) {
			cup.GetComponent<MG_2_1_Item>().canSelect = false;
		}
	}
	
	void OnDestroy () {
		// The reward is spawned without a parent, so it is removed here together with the
		// minigame.
		Destroy(hiddenItem);
	}

}
