/*
 * Scrolls the material's texture vertically by 0.008 per physics step.
 */
using UnityEngine;

public class MG_4_2_ScrollBG : MonoBehaviour {
	
	float movement;
	float speed = 0.008f;
	
	void FixedUpdate () {
		movement -= speed;
		renderer.material.mainTextureOffset = new Vector2(0, -movement);
	}
}
