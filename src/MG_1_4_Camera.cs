/*
 * Jitters the camera within ±shake each physics step; shake drops by 0.01 per step, so a value of
 * 0.3 lasts about 30 steps.
 */
using UnityEngine;

public class MG_1_4_Camera : MonoBehaviour {

	public float shake;

	void FixedUpdate()
	{
		if(shake > 0)
		{ shake -= 0.01f; }
		else
		{ shake = 0; }
		float CX = Random.Range(-shake, shake);
		float CY = Random.Range(-shake, shake);
		transform.localPosition = new Vector3(CX, CY, 0);
	}
}
