/*
 * Slides an object down 0.3 units per physics step and destroys it 5 seconds after it starts.
 */
using UnityEngine;

public class MG_4_2_Deco : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		Invoke("DeleteObject", 5f);
	}
	
	void FixedUpdate () {
		transform.localPosition += new Vector3(0, -0.3f, 0);
	}
	
	void DeleteObject() {
		Destroy(gameObject);
	}
}
