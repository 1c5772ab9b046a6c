/*
 * Moves one cup toward the targetPosX and targetPosY that the main script sets. When canSelect
 * allows, a click opens the cup and reports a win or loss to the main script.
 */
using UnityEngine;
using System.Collections;

public class MG_2_1_Item : MonoBehaviour {

	public MG_2_1_MAIN main;
	public int assignedPos;
	
	[HideInInspector]
	public bool isWinner;
	[HideInInspector]
	public bool canSelect;

	private Vector3 startScale;
	
	[HideInInspector]
	public float targetPosX, targetPosY;
	private float posX, posY, posZ;

	private float varX, oldPosX, newPosX;
	
	void Start () {
		startScale = transform.localScale;
		posX = transform.position.x;
		posY = transform.position.y;
		posZ = transform.position.z;
		targetPosX = posX;
		targetPosY = posY;
		oldPosX = posX;
		newPosX = posX;
	}
	
	void OnMouseDown () {
		if(!canSelect) {
			return;
		}
		
		renderer.material.mainTexture = main.openTomb;
		// StopGuess runs before Win or Lose, so no cup, this one included, accepts a second click.
		main.StopGuess();
		
		if(isWinner) {
			main.hiddenItem.renderer.enabled = true;
			main.Win();
		}
		else {
			main.Lose();
		}
	}
	
	public IEnumerator AnimShow () {
		targetPosY = transform.position.y + 3.5f;
		yield return new WaitForSeconds(1.5f);
		targetPosY = transform.position.y - 3.5f;
	}
	
	void FixedUpdate () {
		// I KNOW IT IS A BAD FORMULA!
		oldPosX = newPosX;
		
		posX = Mathf.SmoothStep(posX, targetPosX, 0.2f*main.speed);
		newPosX = posX;
		// varX is this tick's leftward step. A step of 0.7 to the left raises the height target by
		// 0.56, adds 0.7 to z and shrinks the scale by 0.5.
		varX = oldPosX - newPosX;

		posY = Mathf.SmoothStep(posY, targetPosY+varX*0.8f, 0.2f);
		transform.position = new Vector3(posX, posY, posZ+varX);
		transform.localScale = new Vector3(startScale.x-varX/1.4f, startScale.y-varX/1.4f, startScale.z);
	}
	
}
