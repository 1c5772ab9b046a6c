/*
 * Balances the surfer by torque. Start gives it a small random spin and checks every 0.1 s whether
 * it has tipped past main.bendLimit. Once it has, main is told, a splash follows and a force
 * pushes the board away. While freeze is set, FixedUpdate applies no torque or force.
 */
using UnityEngine;

public class MG_1_2_Player : MonoBehaviour {

	public MG_1_2_MAIN main;

    void Start()
    {
        if (Random.Range(0, 2) == 0)
        { rigidbody.AddTorque(new Vector3(0, 0, 0.2f)); }
        else
        { rigidbody.AddTorque(new Vector3(0, 0, -0.2f)); }

		InvokeRepeating("CheckFall", 0.1f, 0.1f);
    }

    float multiplier = 1.1f;

    bool falldown;
	[HideInInspector] public bool freeze = true;
	[HideInInspector] public bool gameEnd;

	public GameObject armSX;
	public GameObject armDX;

	public AudioClip splash;

	float masterVolume = 1;

	void CheckFall()
	{
        // Euler z lies between 0 and 360, so with bendLimit 70, upright means below 70 or above
        // 290.
        if (transform.localEulerAngles.z < main.bendLimit || transform.localEulerAngles.z > 360 - main.bendLimit)
        { falldown = false; }
        else
		{
			main.SaveTimer();
			falldown = true;
			Invoke("Splash", 0.35f);
			CancelInvoke("CheckFall");
		}
	}

	void Splash()
	{
		audio.PlayOneShot(splash);
	}

    void FixedUpdate()
    {

		if(falldown || gameEnd)
		{ masterVolume -= 0.02f; }
		masterVolume = Mathf.Clamp01(masterVolume);

		if(freeze)
		{ return; }

        if (!falldown)
        {
            // Tilt control strengthens over time: after 100 steps the multiplier is 1.1 + 1.3 =
            // 2.4.
            multiplier += 0.013f;

            rigidbody.AddTorque(new Vector3(0, 0, -Input.acceleration.x * multiplier) * 1.9f);

            // Slow spins get pushed further in their own direction, so the board does not rest
            // upright on its own.
            if (Mathf.Abs(rigidbody.angularVelocity.z) < 0.7f)
            {
                rigidbody.AddTorque(new Vector3(0, 0, rigidbody.angularVelocity.z * multiplier));
            }
        }
        else
        {
            rigidbody.AddForce(new Vector3(-20, -24, 0));
            rigidbody.AddTorque(new Vector3(0, 0, rigidbody.angularVelocity.z / 10));
        }
    }
}
