/*
 * Places the object 1.25 world units left of and below the top-right corner of the main camera's
 * view.
 */
using UnityEngine;

public class SkipAlign : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Vector3 topRight = GameObject.Find("MAIN_GROUP/Main Camera").camera.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,0));
		transform.position = new Vector3(topRight.x-1.25f,topRight.y-1.25f,transform.position.z);
	}
	
}
