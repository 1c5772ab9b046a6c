/*
 * Circles the object around its starting local position at radius 0.5, 3° per physics step (120
 * steps a turn), from a random phase.
 */
using UnityEngine;

public class MG_5_1_Wave : MonoBehaviour {

	private float angle;
	private Vector3 startPos;
	
	// Use this for initialization
	void Start () {
		startPos = transform.localPosition;
		angle = Random.Range(0, 360);
	}
	
	void FixedUpdate ()
	{
		angle += 3f;
		transform.localPosition = startPos + new Vector3(Mathf.Sin(angle * Mathf.Deg2Rad) * 0.5f, Mathf.Cos(angle * Mathf.Deg2Rad) * 0.5f, 0f);
	}
}
