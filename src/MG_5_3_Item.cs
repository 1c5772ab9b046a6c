using UnityEngine;

public class MG_5_3_Item : MonoBehaviour {
	
	public MG_5_3_MAIN main;
	public GameObject pizzaObject;
	
	void OnMouseDown ()
	{
		if(!main.gameRunning) return;
		audio.pitch = Random.Range(0.8f, 1.2f);
		collider.enabled = false;
		renderer.enabled = false;
		// A non-null pizzaObject marks a correct ingredient, and a wrong pick costs one point
		// without going below zero.
		if(pizzaObject != null){
			//Il pizzaiolo ha preso l'ingrediente esatto per la sua pizza!
			audio.Play();
			main.okItems++;
			main.completion++;
			pizzaObject.renderer.enabled = true;
			// The fifth correct ingredient ends the game early.
			if(main.completion == 5){
				main.EndGame();
			}
		}else{
			// L'ingrediente era sbagliato!
			audio.Play();
			if(main.okItems > 0){
				main.okItems--;
			}
		}
	}
}
