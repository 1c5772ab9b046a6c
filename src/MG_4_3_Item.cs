/*
 * An item launched into view. When a fast-moving MG_4_3_Touch on layer 8 hits it, it scores a
 * point, plays the blade's sound and splits. The item falls under gravity while its detached child
 * is pushed the opposite way.
 */
using UnityEngine;

public class MG_4_3_Item : MonoBehaviour {
	[HideInInspector]
	public MG_4_3_MAIN main;
	
	public AudioClip[] sounds;
	public GameObject child;
	
	float speed;
	float sideMove;
	
	// Use this for initialization
	void Start () {
		Invoke("Delete", 6);
		speed = Random.Range(10f, 14f);
	}
	
	void OnTriggerEnter (Collider coll) {
		// Requires every layer 8 collider to carry MG_4_3_Touch. Speed above 1 means more than 1
		// unit moved per physics step.
		if(coll.gameObject.layer == 8 && coll.GetComponent<MG_4_3_Touch>().speed > 1) {
			main.score++;
			coll.GetComponent<MG_4_3_Touch>().MakeSound();
			Destroy(collider);
			rigidbody.AddForce(new Vector3(Random.Range(-200f, 200f), Random.Range(100f, 200f), 0));
			rigidbody.AddTorque(new Vector3(0,0,Random.Range(-100, 100)));
			rigidbody.useGravity = true;

			child.transform.parent = null;
			Destroy(child.collider);
			child.rigidbody.isKinematic = false;
			child.rigidbody.AddForce(new Vector3(Random.Range(-200f, 200f), -Random.Range(100f, 200f), 0));
			child.rigidbody.AddTorque(new Vector3(0,0,Random.Range(-100, 100)));
		}
	}
	
	void Delete () {
		Destroy(child);
		Destroy(gameObject);
	}
}
