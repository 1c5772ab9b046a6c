/*
 * Bobs an object up and down by up to 1/8 unit around its start position, advancing 5 degrees of
 * phase per physics step, and destroys it after 6.5 seconds.
 */
using UnityEngine;

public class MG_4_1_PlayerArrow : MonoBehaviour {
	
	float ang;	    
	Vector3 startPos;

	// Use this for initialization
	void Start () {
		Invoke("Delete", 6.5f);
		startPos = transform.localPosition;
	}
	
	void FixedUpdate () {
		ang += 5f;
		float sin = Mathf.Sin(Mathf.Deg2Rad * ang) / 8;	    

		transform.localPosition = startPos + (Vector3.up * sin);
	}
	
	void Delete () {
		Destroy(gameObject);
	}
}
