/*
 * Pushes the rigidbody along tilted diagonal axes when sent GoUp, GoDown, GoLeft or GoRight, and
 * reports to main when it enters the trigger named Finish.
 */
using UnityEngine;

public class MG_1_1_Player : MonoBehaviour {

	public MG_1_1_MAIN main;

	float speed = 90;
	
	void GoUp() { rigidbody.AddForce(new Vector3(0.35f, 1.0f, 0) * speed); }
	void GoDown() { rigidbody.AddForce(new Vector3(-0.35f, -1.0f, 0) * speed); }
	void GoLeft() { rigidbody.AddForce(new Vector3(-1.0f, 0.35f, 0) * speed); }
	void GoRight() { rigidbody.AddForce(new Vector3(1.0f, -0.35f, 0) * speed); }

	void OnTriggerEnter(Collider coll) {
		if(coll.name == "Finish")
		{ main.SaveTimer(); }
	}
}
