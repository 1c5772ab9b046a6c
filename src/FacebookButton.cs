/*
 * A tap plays a sound and opens a fixed page URL 0.2 s later; taps during the wait are ignored.
 */
using UnityEngine;

public class FacebookButton : MonoBehaviour {

	void OnMouseUp ()
	{
		audio.Play();
		if(!IsInvoking("GoToFacebook")){
			Invoke("GoToFacebook", 0.2f);
		}
	}
	
	void GoToFacebook()
	{
		Application.OpenURL ("https://www.facebook.com/pages/Placeholder-Page/100000000000000");
	}
}
