/*
 * Bobs the object around its start position on an ellipse with radius 0.5 across and 1/7 up. Each
 * physics step it turns 1 to 2.5 degrees, with speedAng varying the pace.
 */
using UnityEngine;

public class MG_1_2_OndaSurfista : MonoBehaviour {

	Vector3 startPos; float rotAng; float speedAng;

	void Start()
	{
		gameObject.isStatic = false;
		startPos = transform.localPosition;
	}

	void FixedUpdate()
	{
		speedAng += 0.75f;
		rotAng += Mathf.Abs(1.5f * Mathf.Sin(Mathf.Deg2Rad * speedAng)) + 1.0f;
		
		float SIN = Mathf.Sin(Mathf.Deg2Rad * rotAng);
		float COS = Mathf.Cos(Mathf.Deg2Rad * rotAng);
		
		transform.localPosition = startPos + new Vector3(SIN/2, COS/7, 0);
	}
}
