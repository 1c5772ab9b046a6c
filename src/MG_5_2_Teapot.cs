/*
 * Eases toward targetAngle by about 7.7% of the gap per step; aimed at 20, it passes 5° and shows
 * the stream on the fourth step.
 */
using UnityEngine;

public class MG_5_2_Teapot : MonoBehaviour {
	
	private float angle;
	public float targetAngle;
	public MG_5_2_The teaStream;

	void FixedUpdate ()
	{
		angle = Mathf.SmoothStep(angle, targetAngle, 0.17f);
		
		transform.localEulerAngles = new Vector3(0, 0, angle);
		
		if(angle > 5){
			teaStream.multiplier = 1f;
		}else{
			teaStream.multiplier = 0f;
		}
	}
}
