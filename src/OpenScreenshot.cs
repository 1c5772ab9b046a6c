/*
 * A tap plays a sound and calls the parent's ShowScreenshot, which on AppScreen toggles the
 * enlarged view.
 */
using UnityEngine;

public class OpenScreenshot : MonoBehaviour {
	
	void OnMouseUp ()
	{
		audio.Play();
		transform.parent.SendMessage("ShowScreenshot");
	}
}
