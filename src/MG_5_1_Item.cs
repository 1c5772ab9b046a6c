/*
 * A tappable object that flies a curving path for MG_5_1_MAIN and destroys itself after 5 s;
 * tapping a normal item scores a point, tapping one marked orca ends the game through Lose.
 */
using UnityEngine;

public class MG_5_1_Item : MonoBehaviour {
	
	[HideInInspector]
	public MG_5_1_MAIN main;
	[HideInInspector]
	public int verse;
	
	public bool orca;
	
	// Use this for initialization
	void Start () {
		if(verse == -1){
			transform.localEulerAngles = new Vector3(0, 180, Random.Range(40f, 50f));
		}else{
			transform.localEulerAngles = new Vector3(0, 0, Random.Range(40f, 50f));
		}
		
		Invoke("Delete", 5f);
	}
	
	void FixedUpdate ()
	{
		// Moves 0.2 units along its right axis per physics step and turns 0.7° down, bending a
		// 40°–50° launch into an arc; verse −1 flips y by 180°, mirroring the path.
		rigidbody.MovePosition(rigidbody.position + (transform.right/5));
		transform.localEulerAngles += new Vector3(0, 0, -0.7f);
	}
	
	void OnMouseDown ()
	{
		if(!main.gameRunning) return;
		// While more than 3 s remain, a tap pulls the next spawn forward to 0.3 s.
		if(main.nowTimer > 3f){
			main.CancelInvoke("SpawnItem");
			main.Invoke("SpawnItem", 0.3f);
		}
		audio.Play();
		if(orca == false){
			main.score++;
			collider.enabled = false;
			renderer.enabled = false;
		}else{
			main.Lose();
			collider.enabled = false;
			renderer.enabled = false;
		}
	}
	
	void Delete ()
	{
		Destroy(gameObject);
	}
}
