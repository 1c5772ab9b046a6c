/*
 * Drives one calendar day. It waits for GameManager's download, then compares today's day-of-year
 * with the reveal date to lock or unlock the day, flashes it on its reveal day, shows earned
 * medals and loads the partner-app icon. SelectDay opens the day's skyline screen or a too-early
 * notice, and the PlayerPrefs keys Opened_App_ and _SCORE carry state between sessions.
 */
using UnityEngine;
using System;
using System.Collections;

public class DayItem : MonoBehaviour
{
	public GameObject TooEarlyScreen;
	public int Skyline;
	public GameObject relatedGame;
	public int revealDay = 1;
	public int revealMonth = 6;
	public Texture2D gestureSprite;
	public string gameDescription;
	
	private bool isRightDay = false;
	private GameObject mainCamera;
    
	public GameObject spriteDay;
	public GameObject spriteBalloon;
	public GameObject appIcon;
	
	private float touchDelta;
	GameManager GM;
	
	public int gameID = 1;
	
	public GameObject baglioreA, baglioreB;
	public GameObject medal_1, medal_2, medal_3;

	void Start()
	{
		medal_1.SetActive(false);
		medal_2.SetActive(false);
		medal_3.SetActive(false);

		baglioreA.SetActive(false);
		baglioreB.SetActive(false);

		GM = GameObject.Find("MAIN_GROUP").GetComponent<GameManager>();
		mainCamera = GameObject.Find("Main Camera");

		// Aspetto che il GM abbia scaricato le iamgini del calendario per poi procedere
		InvokeRepeating("StartSequence", 0.1f, 0.5f);

		// Check delle medagli guadagnate da questo livello
		UpdateScore();
	}
	
	void StartSequence()
	{
		// Polled every 0.5 s until canStart is true.
		if(!GM.canStart)
		{
			return;
		}

		mainCamera = GameObject.Find("Main Camera");

		StartCoroutine("CheckIcon");
		
		// The reveal date is taken in the current year. For example, June 12 in a non-leap year is
		// day 163, and an invalid day or month makes the DateTime constructor throw.
		DateTime revealDate = new DateTime(DateTime.Now.Year, revealMonth, revealDay);
		int revealDayOfYear = revealDate.DayOfYear;
	
		// Outside full mode every day is playable, and its date sprite and app icon are hidden.
		if(!GM.fullMode)
		{
			// NEUTRALIZE
			spriteDay.SetActive(false);
			appIcon.SetActive(false);
			isRightDay = true;
		}
		else
		{
			if(GM.dayNow >= revealDayOfYear)
			{
				isRightDay = true;
				spriteDay.SetActive(false);
				
				// The icon reappears only for days the player has already opened through
				// SelectDay.
				if(PlayerPrefs.GetInt("Opened_App_" + gameID) == 1)
				{
					appIcon.SetActive(true);
				}
				
				// Only on the exact reveal day do the two flares show and spin, about 60 times a
				// second.
				if(GM.dayNow == revealDayOfYear)
				{
					baglioreA.SetActive(true);
					baglioreB.SetActive(true);
					InvokeRepeating("SpinFlash", 0.01f, 0.01666666666666666666666666666667f);
				}
			}
			else
			{
				spriteBalloon.SetActive(false);
				appIcon.SetActive(false);
				isRightDay = false;
			}
		}
		
		CancelInvoke("StartSequence");
	}

	void SpinFlash()
	{
		// The flares turn in opposite directions, by 0.2 and -0.3 degrees per call.
		baglioreA.transform.localEulerAngles += new Vector3(0, 0, 0.2f);
		baglioreB.transform.localEulerAngles += new Vector3(0, 0, -0.3f);
	}
	
	void Update()
	{
		if(Input.touchCount > 0)
			touchDelta += Input.GetTouch(0).deltaPosition.magnitude;
		else
			touchDelta = 0;
	}

	public void UpdateScore()
	{
		// A score of 1 to 3 lights that many medals. A score of 0 or a missing key shows none, and
		// scores above 3 still show three.
		int score = PlayerPrefs.GetInt(gameID + "_SCORE");
		
		if(score > 0)
			medal_1.SetActive(true);
		
		if(score > 1)
			medal_2.SetActive(true);
		
		if(score > 2)
			medal_3.SetActive(true);
	}
	
	IEnumerator CheckIcon()
	{
		if(!GM.fullMode)
			yield break;

		yield return new WaitForSeconds(1);
		
		// While GameManager's download hasn't filled this slot, the coroutine restarts itself and
		// checks again a second later. gameID must stay below the array length.
		if(GM.url_icon[gameID] == null)
		{
			StartCoroutine("CheckIcon");
			yield break;
		}
		
		WWW request = new WWW(GM.url_icon[gameID]);
		
		yield return request;

		if (request.error != null) 
		{
			Debug.Log(request.error);
		}
		else
		{
			appIcon.renderer.material.mainTexture = request.texture;

			if(PlayerPrefs.GetInt("Opened_App_" + gameID) == 1)
			{
				appIcon.renderer.enabled = true;
			}
		}
	}
	
	public void SelectDay()
	{
		// Until StartSequence has passed its canStart check, isRightDay is false and the day opens
		// the too-early screen.
		if(!isRightDay)
		{
			GameObject tooEarlyScreen = (GameObject)Instantiate(TooEarlyScreen);
			tooEarlyScreen.transform.parent = mainCamera.transform;
			tooEarlyScreen.transform.localPosition = new Vector3(0, 0, 5);
		}
		else
		{
			GM.MapMusic_TS = 0.07f;
			GM.MapWind_TS = 0.07f;
			
			// LateUpdate smoothing fades map music to silence and wind to 0.25 at the 0.07 step
			// set above.
			GM.MapMusic_VOL = 0;
			GM.MapWind_VOL = 0.25f;
			GM.MapWind.Play();
			
			// The prefab path ends in the Skyline number, so Skyline 3 loads
			// Skylines/SCREEN_SKYLINE_3.
			GameObject mainScreen = (GameObject)Instantiate(Resources.Load("Skylines/SCREEN_SKYLINE_" + Skyline));
			mainScreen.transform.parent = mainCamera.transform;
			mainScreen.transform.localPosition = new Vector3(0, 0, 13);
			SkylineScreen skylineScreen = mainScreen.GetComponent<SkylineScreen>();
			
			skylineScreen.gesture = gestureSprite;
			skylineScreen.description = gameDescription;
			skylineScreen.relatedGame = relatedGame;
			skylineScreen.gameID = gameID;

			if(GM.fullMode)
			{
				appIcon.SetActive(true);
				appIcon.renderer.enabled = true;
				
				// Marks the day as opened, so StartSequence and CheckIcon show its icon on later
				// runs.
				PlayerPrefs.SetInt("Opened_App_" + gameID, 1);
			}
		}
	}
}
