/*
 * Turns the object 30° every 0.1 s, a stepped spin of one full turn per 1.2 s.
 */
using UnityEngine;

public class Loading : MonoBehaviour {

	// Use this for initialization
	void Start () {
		InvokeRepeating("Rotate", 0.0f, 0.1f);
	}
	
	void Rotate ()
	{
		gameObject.transform.localEulerAngles -= new Vector3(0,0,30);
	}
}
