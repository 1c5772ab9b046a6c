/*
 * Falls toward the player. It scrolls down each physics step and checks every 0.2 s whether it is
 * within a random 16 to 17 units above the player. Then it tips over on its pivot, and on landing
 * it shakes the camera and plays a sound. It removes itself after 7 seconds.
 */
using UnityEngine;

public class MG_1_4_Moai : MonoBehaviour {

	GameObject player;
	MG_1_4_Camera camera;
	public GameObject pivot;

	bool dropping;
	float fallSpeed;
	float playerDistance;

	void Start()
	{
		playerDistance = Random.Range(16f, 17f);

		player = GameObject.Find("MG_1_4_GAME(Clone)/Player");
		camera = GameObject.Find("MG_1_4_GAME(Clone)/Camera").GetComponent<MG_1_4_Camera>();

		InvokeRepeating("CheckPlayer", 0.1f, 0.2f);
		Invoke("DeleteObject", 7);
	}

	void CheckPlayer()
	{
		if(transform.position.y - player.transform.position.y < playerDistance)
		{
			dropping = true;
			CancelInvoke("CheckPlayer");
		}
	}
	
	void FixedUpdate()
	{
		transform.localPosition += new Vector3(0, -0.165f, -0.005f);

		if(dropping)
		{
			// The tipping speed compounds each step: 0.055 on the first step, then 0.1111 on the
			// second.
			fallSpeed += 0.055f + fallSpeed/50;
			pivot.transform.localEulerAngles += new Vector3(0, 0, fallSpeed);

			if(pivot.transform.localEulerAngles.z > 83f)
			{
				dropping = false;

				camera.shake = 0.3f;
				audio.pitch = Random.Range(0.8f, 1.2f);
				audio.Play();
			}
		}
	}

	void DeleteObject()
	{
		Destroy(gameObject);
	}
}
