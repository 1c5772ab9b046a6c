/*
 * Scrolls this object's texture vertically by a fixed step each physics tick.
 */
using UnityEngine;

public class MG_1_4_ScrollBG : MonoBehaviour {

	private float movement;
	private float speed = 0.0045f;

	void FixedUpdate () {
		movement -= speed;
		renderer.material.mainTextureOffset = new Vector2(0, -movement);
	}
}
