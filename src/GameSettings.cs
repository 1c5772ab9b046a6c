/*
 * Sets up the map scene through the GameManager on the same object: stores today's day-of-year,
 * starts notifications and the partner-app download, passes over the audio sources and lights
 * finished continents, then downloads again on resume.
 */
using UnityEngine;
using System;

public class GameSettings : MonoBehaviour
{
	GameManager GM;
	public Texture[] texturesToPreload;
	public DayItem[] days;

	void Awake()
	{
		GM = GetComponent<GameManager>();
		GM.dayNow 			= DateTime.Now.DayOfYear;
		GM.fullMode 		= true;
		Screen.sleepTimeout = 60;
		Application.targetFrameRate = 60;
	}
	
	void Start()
	{
		if(GoogleAnalytics.instance)
			GoogleAnalytics.instance.LogScreen("Applicazione avviata");

		if(!GM.fullMode)
			return;

		// hide map tutorial balloons
		GM.MedalTutorialWin.SetActive(false);
		GM.MedalTutorialLose.SetActive(false);

		// settaggio delle notifiche
		GM.StartAndroidNotifications();
		
		// inizializzazioni e avvio processi
		GM.InitArrays();
		// InitArrays has to run before the download, because the coroutine writes each app into
		// these arrays by index.
		GM.StartCoroutine("RetrieveAppData");
		
		// audio trasferiti da AUDIO.GameObject in MAIN_GROUP.GameManager
		GM.MapWind 		= GameObject.Find("Audio/MapWind").audio;
		GM.MapMusic 	= GameObject.Find("Audio/MapMusic").audio;
		GM.GameAmbient 	= GameObject.Find("Audio/GameAmbient").audio;
		GM.GameMusic 	= GameObject.Find("Audio/GameMusic").audio;
		GM.SystemFX 	= GameObject.Find("Audio/SystemFX").audio;
		
		// check medagliere
		GM.CheckPins();
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		// A false pauseStatus means the app is resuming; resumes in the first 3 seconds of play
		// are ignored.
		if(!pauseStatus && GM && Time.time > 3 && GM.fullMode)
		{
			GM.StartCoroutine("RetrieveAppData");
			
			// The coroutine sets canStart back to true only at its end, so clearing it here keeps
			// every day waiting for the fresh data.
			GM.canStart = false;
			
			foreach(DayItem day in days)
			{
				// Restarts each day's polling, since StartSequence cancels itself after its first
				// run that finds canStart true.
				day.InvokeRepeating("StartSequence", 0.1f, 0.5f);
			}
		}
	}
}
