/*
 * Pulses the material's alpha on every physics step.
 */
using UnityEngine;

public class CountryGlow : MonoBehaviour
{
	private float angle = 0;

	void FixedUpdate()
	{
		angle += 5;
		// The angle grows 5 degrees per step and is converted to radians, so the alpha swings
		// between 0.2 and 1.2.
		float pulse = Mathf.Sin(angle * Mathf.Deg2Rad);
		renderer.material.color = new Color(1,1,1,(pulse/2) + 0.7f);
	}
}
