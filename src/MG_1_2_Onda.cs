/*
 * Scrolls left by speed each physics step and jumps from below x -32 back to 32, so it loops
 * endlessly.
 */
using UnityEngine;

public class MG_1_2_Onda : MonoBehaviour {

	public float speed = 0.1f;
	int limit = 32;

	void FixedUpdate()
	{
		transform.localPosition += new Vector3(-speed, 0, 0);
		
		if(transform.localPosition.x < -limit)
		{ transform.localPosition = new Vector3(limit, transform.localPosition.y, transform.localPosition.z); }
	}
}
