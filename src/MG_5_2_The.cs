/*
 * Animates the tea stream: its scale is startScale times multiplier plus a ±1/3 wobble turning 14°
 * per physics step.
 */
using UnityEngine;

public class MG_5_2_The : MonoBehaviour {
	
	private Vector3 startScale;
	
	private float ang;
	public float multiplier;
	
	// Use this for initialization
	void Start () {
		startScale = transform.localScale;
	}
	
	public void GrowMultiplier ()
	{
		if(multiplier < 1f){
			multiplier += 0.02f;
		}
	}
	
	void FixedUpdate ()
	{
		ang += 14f;
		
		float yScale = Mathf.Sin(ang * Mathf.Deg2Rad);
		float xScale = Mathf.Cos(ang * Mathf.Deg2Rad);
		
		transform.localScale = startScale * multiplier + new Vector3(xScale/3, yScale/3, 0);
		// Subtracting the parent's z angle offsets its tilt, leaving the stream near −5° ±3°.
		transform.localEulerAngles = new Vector3(0, 0, -yScale * 3 - 5 - transform.parent.localEulerAngles.z);
	}
}
