/*
 * A tap plays a sound and 0.2 s later opens the url AppScreen set, logging it when analytics
 * exists; taps during the wait are ignored.
 */
using UnityEngine;

public class DownloadButton : MonoBehaviour {
	
	[HideInInspector]
	public string url;
	[HideInInspector]
	public string appName;

	void OnMouseUp ()
	{
		audio.Play();
		if(!IsInvoking("GoToStore")){
			Invoke("GoToStore", 0.2f);
		}
	}
	
	void GoToStore()
	{
		if(GoogleAnalytics.instance){
			GoogleAnalytics.instance.LogScreen("Aperto lo store dall'App " + appName);
		}
		Debug.Log(url);
		Application.OpenURL (url);
	}
}
