using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Parse;
using System.Threading.Tasks;

public class GameManager : MonoBehaviour
{
	public bool FORCE_DEMO;
	public bool FORCE_STANDARD;
	public GameObject glowAmerica;
	public GameObject glowAfrica;
	public GameObject glowOceania;
	public GameObject glowAsia;
	public GameObject glowEurope;
	public GameObject pinAmerica;
	public GameObject pinAfrica;
	public GameObject pinOceania;
	public GameObject pinAsia;
	public GameObject pinEurope;

	public GameObject MedalTutorialWin;
	public GameObject MedalTutorialLose;

	[HideInInspector]
	private int totalApps = 32;

	[HideInInspector]
	public string[] package_name;

	[HideInInspector]
	public string[] app_name;

	[HideInInspector]
	public string[] url_icon;

	[HideInInspector]
	public string[] url_store;

	[HideInInspector]
	public string[] url_screenshot;

	[HideInInspector]
	public string[] screenshot_orientation;
	
	[HideInInspector]
	public string[] protocol;

	[HideInInspector]
	public string[] ifa_key;
	
	[HideInInspector]
	public GameObject currentGame;

	[HideInInspector]
	public int currentGameID;
	
	[HideInInspector]
	public int dayNow;
	
	[HideInInspector]
	public bool fullMode;
	
	[HideInInspector]
	public bool canStart;
	
	[HideInInspector]
	public AudioSource GameAmbient;
	
	[HideInInspector]
	public AudioSource GameMusic;
	
	[HideInInspector]
	public AudioSource MapMusic;
	
	[HideInInspector]
	public AudioSource MapWind;
	
	[HideInInspector]
	public AudioSource SystemFX;
	
	[HideInInspector]
	public float GameAmbient_VOL;

	[HideInInspector]
	public float GameMusic_VOL;

	[HideInInspector]
	public float MapWind_VOL;

	[HideInInspector]
	public float MapMusic_VOL = 0.5f;

	[HideInInspector]
	public float GameAmbient_TS = 0.07f;

	[HideInInspector]
	public float GameMusic_TS = 0.07f;

	[HideInInspector]
	public float MapMusic_TS = 0.07f;

	[HideInInspector]
	public float MapWind_TS = 0.07f;

	[HideInInspector]
	public float GameAmbient_SAVE;

	public void InitArrays()
	{
		package_name = new string[totalApps];
		app_name = new string[totalApps];
		url_icon = new string[totalApps];
		url_store = new string[totalApps];
		url_screenshot = new string[totalApps];
		screenshot_orientation = new string[totalApps];
		protocol = new string[totalApps];
		ifa_key = new string[totalApps];
	}

	void LateUpdate()
	{
		GameAmbient.volume = Mathf.SmoothStep(GameAmbient.volume, GameAmbient_VOL, GameAmbient_TS);
		GameMusic.volume = Mathf.SmoothStep(GameMusic.volume, GameMusic_VOL, GameMusic_TS);
		MapMusic.volume = Mathf.SmoothStep(MapMusic.volume, MapMusic_VOL, MapMusic_TS);
		MapWind.volume = Mathf.SmoothStep(MapWind.volume, MapWind_VOL, MapWind_TS);
	}

	public IEnumerator RetrieveAppData()
	{
		// WEBSERVICE LOGIC

		string jsonVersion 	= "1.0";
		string os 			= "and";
		string country 		= "us";
		
		
		#if UNITY_ANDROID && !UNITY_EDITOR
		os = "and";
		#else
		os = "and";
		#endif
		
		country = ISOLanguage();
		
		string address		= "https://cloud.games.example/product/WT2014/endpoint.php?country=" + country + "&os=" + os + "&version=" + jsonVersion;
		
		WWW connection		= new WWW(address);
		
		Invoke("Timeout", 4f);
		
		yield return connection;

		if(connection.error != null)
		{
			CancelInvoke("Timeout");
			
			Debug.Log(connection.error);
			if(!GameObject.Find("SCREEN_NoConnection(Clone)")) 
			{
				GameObject noConnectionScreen = (GameObject)Instantiate(Resources.Load("Schermate/SCREEN_NoConnection"));
				noConnectionScreen.transform.parent = Camera.main.transform;
				noConnectionScreen.transform.localPosition = new Vector3(0, 0, 5);
				if(GoogleAnalytics.instance)
					GoogleAnalytics.instance.LogScreen("IMPOSSIBILE CONTATTARE IL SERVER: " + connection.error);
			}
		}
		else
		{
			CancelInvoke("Timeout");
			
			Hashtable jsonDecoded;

			try
			{
				jsonDecoded	= (Hashtable)JSON.JsonDecode(connection.text);
			}
			catch
			{
				if(!GameObject.Find("SCREEN_NoConnection(Clone)")) 
				{
					GameObject noConnectionScreen = (GameObject)Instantiate(Resources.Load("Schermate/SCREEN_NoConnection"));
					noConnectionScreen.transform.parent = Camera.main.transform;
					noConnectionScreen.transform.localPosition = new Vector3(0, 0, 5);
					if(GoogleAnalytics.instance)
						GoogleAnalytics.instance.LogScreen("ERRORE NELLA DECODIFICA DEL JSON: " + connection.error);
				}
				yield break;
			}

			if((string)jsonDecoded["status"] != "OK")
			{
				string errorMessage = string.Empty;
				
				try
				{
					errorMessage = (string)jsonDecoded["message"];
				}
				catch
				{
					Debug.Log("ERROR READING JSON MESSAGE");
				}
				
				if(!GameObject.Find("SCREEN_NoConnection(Clone)")) 
				{
					GameObject noConnectionScreen = (GameObject)Instantiate(Resources.Load("Schermate/SCREEN_NoConnection"));
					noConnectionScreen.transform.parent = Camera.main.transform;
					noConnectionScreen.transform.localPosition = new Vector3(0, 0, 5);
					if(GoogleAnalytics.instance)
					{
						if(string.IsNullOrEmpty(errorMessage))
							GoogleAnalytics.instance.LogScreen("IL JSON È IN STATUS 'KO'");
						else
							GoogleAnalytics.instance.LogScreen("IL JSON È IN STATUS 'KO', CON IL SEGUENTE MESSAGGIO: " + errorMessage);
					}
				}
				
				yield break;
			}

			ArrayList 	dataArray 	= (ArrayList)jsonDecoded["data"];
			string 		enabledJSON = (string)jsonDecoded["enabled"];

			if(enabledJSON == "ok" || FORCE_STANDARD)
			{
				fullMode = true;
				for(int i = 0; i < totalApps && i < dataArray.Count; i++)
				{
					Hashtable item = (Hashtable)dataArray[i];

					package_name[i] 			= (string)item["package_name"];
					app_name[i] 				= (string)item["nome"];
					url_store[i] 				= (string)item["link_store"];
					url_icon[i] 				= (string)item["link_icona"];
					url_screenshot[i] 			= (string)item["link_screenshot"];
					screenshot_orientation[i] 	= (string)item["screenshot_orientation"];
					protocol[i] 				= (string)item["protocol"];

					PlayerPrefs.SetString("protocol_" + i, protocol[i]);

					// add the device id to the store url
					
					string	ifaKey  			= (string)item["ifa_key"];
					string 	ifa	    			= string.Empty;
					
					AndroidJavaClass jc 			= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					AndroidJavaObject activity 		= jc.GetStatic<AndroidJavaObject>("currentActivity");
					AndroidJavaObject cr 			= activity.Call<AndroidJavaObject>("getContentResolver");
					AndroidJavaClass secureClass 	= new AndroidJavaClass("android.provider.Settings$Secure");
					
					ifa 							= secureClass.CallStatic<string>("getString", cr, "android_id");
					
					if(ifaKey != null && ifaKey != string.Empty && ifa != null && ifa != string.Empty)
					{
						url_store[i] += "&" + ifaKey + "=" + ifa;
					}
				}
				// scrivere IN le app installate su Parse
				CheckIfAppsAreInstalled();
			}
			else
			{
				fullMode = false;
			}
		}
		
		if(FORCE_DEMO && FORCE_STANDARD)
		{
			Debug.Log("Warning: FORCE_DEMO and FORCE_STANDARD are both enabled!");
		}
		
		if(FORCE_DEMO)
		{
			fullMode = false;
		}
		
		canStart = true;
	}
	
	public void Timeout()
	{
		GameObject noConnectionScreen = (GameObject)Instantiate(Resources.Load("Schermate/SCREEN_NoConnection"));
		noConnectionScreen.transform.parent = Camera.main.transform;
		noConnectionScreen.transform.localPosition = new Vector3(0, 0, 5);
	}

	public void CheckIfAppsAreInstalled()
	{
		for(int i = 0; i < totalApps; i++)
		{
			// x CICLO OGNI APP
			// x SE L'APP È INSTALLATA
			// x INVIO UN EVENTO ANALITYCS X DIRE CHE È STATA INSTALLATA (solo se non l'ho già fatto e salvato in PlayerPrefs!)
			// - SALVO IN PARSE L'INSTALLAZIONE (con: nome, lingua device e paese device)
			
			string packageName = package_name[i];
			string appName = app_name[i];
			
			if(packageName != null && ExistCondition(packageName)) 
			{
				if(PlayerPrefs.GetInt("Check_App_" + i) == 1)
				{
					PlayerPrefs.SetInt("Check_App_" + i, 2);
					PlayerPrefs.Save();
					
					if(GoogleAnalytics.instance)
						GoogleAnalytics.instance.LogScreen(appName + " È STATA INSTALLATA");

					StartCoroutine(WriteInParse(i));
				}
				else if(PlayerPrefs.GetInt("Check_App_" + i) == 0)
				{
					PlayerPrefs.SetInt("Check_App_" + i, 2);
					PlayerPrefs.Save();
				}
			}
			else
			{
				// NON FACCIO NULLA, NON È STATA INSTALLATA
			}
		}
	}
	
	private bool ExistCondition(object valueToCheck)
	{
		if(Directory.Exists("data/data/" + valueToCheck)) 
			return true;
		
		return false;
	}
	
	private IEnumerator WriteInParse(int appnum)
	{
		string device = "UNITY EDITOR";

		#if UNITY_IPHONE && !UNITY_EDITOR
		device = SystemInfo.deviceModel;
		#elif UNITY_ANDROID && !UNITY_EDITOR
		device = SystemInfo.deviceModel;
		#endif
		
		ParseObject write = new ParseObject("AppInstallate");
		
		write["nome"] 			= app_name[appnum];
		write["lingua_device"] 	= Application.systemLanguage.ToString();
		write["paese_device"] 	= PlayerPrefs.GetString("YourCountry");
		write["tipo_device"] 	= device;
		write["OS"] 			= SystemInfo.operatingSystem;
		
		Task saveTask = write.SaveAsync();

		while(!saveTask.IsCompleted)
			yield return null;
		
		yield return null;
	}

	public void StartAndroidNotifications()
	{
		// RESET DELLE NOTIFICHE POSSIEDUTE
		ELANManager.CancelRepeatingNotification();
		ELANManager.CancelAllNotifications();
		// CALCOLO DATE CONFERMATE IN LIGNANO
		
		// INDICE DEL GIORNO E DELL'ANNO DI INIZIO
		DateTime eventStart 		= new DateTime(2014, 6, 12);
		int indexOfDay 			= eventStart.DayOfYear;
		
		// INDICE DEL GIORNO E DELL'ANNO DI FINE
		DateTime eventEnd 			= new DateTime(2014, 7, 30);
		int indexOfDayEnd 		= eventEnd.DayOfYear;
		
		// GIORNO ATTUALE
		int todayIndex 			= DateTime.Now.DayOfYear;
		
		// TEST SE IL GIORNO ATTUALE RIENTRA NEL RANGE DATE CONFERMATE
		if(todayIndex >= indexOfDay && todayIndex < indexOfDayEnd) 
		{
			// calcolo data di attivazione e repeating
			int todayStart 				= (DateTime.Now.Hour * 60 * 60) + (DateTime.Now.Minute * 60) + DateTime.Now.Second;
			int repeatingInterval 		= (24 * 60 * 60 );
			int dayActivation 			= (18 * 60 * 60);
			int restOfTheDay			= dayActivation - todayStart;

			if(restOfTheDay <= 0) {
				restOfTheDay 	= restOfTheDay + repeatingInterval;
			}
		
			ELANManager.ScheduleRepeatingNotification("World Games 2014", "You have a new daily challenge!", restOfTheDay, repeatingInterval);
		}
	}

	public void CheckPins()
	{
		int america_counter = 0;
		for(int i = 1; i <= 5; i++)
		{
			if(PlayerPrefs.GetInt(i + "_SCORE") > 0)
				america_counter++;
		}
		
		int africa_counter = 0;
		for(int i = 6; i <= 7; i++)
		{
			if(PlayerPrefs.GetInt(i + "_SCORE") > 0)
				africa_counter++;
		}
		
		int oceania_counter = 0;
		for(int i = 8; i <= 8; i++)
		{
			if(PlayerPrefs.GetInt(i + "_SCORE") > 0)
				oceania_counter++;
		}
		
		int asia_counter = 0;
		for(int i = 9; i <= 12; i++)
		{
			if(PlayerPrefs.GetInt(i + "_SCORE") > 0)
				asia_counter++;
		}
		
		int europe_counter = 0;
		for(int i = 13; i <= 15; i++)
		{
			if(PlayerPrefs.GetInt(i + "_SCORE") > 0)
				europe_counter++;
		}

		if(america_counter == 5)
		{
			glowAmerica.renderer.enabled = true;
			
			if(PlayerPrefs.GetInt("AMERICA_COMPLETE") == 0)
				pinAmerica.GetComponent<PinAnimation>().StartAnimation();
			
			PlayerPrefs.SetInt("AMERICA_COMPLETE", 1);
		}

		if(africa_counter == 2)
		{
			glowAfrica.renderer.enabled = true;
			if(PlayerPrefs.GetInt("AFRICA_COMPLETE") == 0)
				pinAfrica.GetComponent<PinAnimation>().StartAnimation();
			
			PlayerPrefs.SetInt("AFRICA_COMPLETE", 1);
		}
		
		if(oceania_counter == 1)
		{
			glowOceania.renderer.enabled = true;
			if(PlayerPrefs.GetInt("OCEANIA_COMPLETE") == 0)
				pinOceania.GetComponent<PinAnimation>().StartAnimation();
			
			PlayerPrefs.SetInt("OCEANIA_COMPLETE", 1);
		}
		
		if(asia_counter == 4)
		{
			glowAsia.renderer.enabled = true;
			if(PlayerPrefs.GetInt("ASIA_COMPLETE") == 0)
				pinAsia.GetComponent<PinAnimation>().StartAnimation();
			
			PlayerPrefs.SetInt("ASIA_COMPLETE", 1);
		}
		
		if(europe_counter == 3)
		{
			glowEurope.renderer.enabled = true;
			if(PlayerPrefs.GetInt("EUROPE_COMPLETE") == 0)
				pinEurope.GetComponent<PinAnimation>().StartAnimation();
			
			PlayerPrefs.SetInt("EUROPE_COMPLETE", 1);
		}
	}

	public void ShowMedalTutorial(bool win)
	{
		if(PlayerPrefs.GetInt("TUTORIAL_MEDALS") == 1) return;

		if(win)
		{
			MedalTutorialWin.SetActive(true);
		}
		else
		{
			MedalTutorialLose.SetActive(true);
		}

		PlayerPrefs.SetInt("TUTORIAL_MEDALS", 1);
	}

	private string ISOLanguage()
	{
		switch(Application.systemLanguage)
		{
		case SystemLanguage.Unknown:
			return "us";
		case SystemLanguage.German:
			return"de";
		case SystemLanguage.Danish:
			return "dk";
		case SystemLanguage.French:
			return "fr";
		case SystemLanguage.Italian:
			return "it";
		case SystemLanguage.Swedish:
			return "se";
		case SystemLanguage.English:
			return "us";
		default :
			return "us";
		}
	}
}
