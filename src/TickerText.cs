/*
 * Scrolls a line of text across the bottom bar. Awake requests a JSON list of phrases from a web
 * endpoint; on error a single fallback phrase is used instead. Once texts are ready, the text
 * moves left 0.06 per fixed step. Past x -15 it switches to the next phrase, cycling back to the
 * first, and re-enters from the right.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Gestisce il testo della barra in basso.
/// </summary>
public class TickerText : MonoBehaviour {
	
	private bool canStart;
	private ArrayList texts = new ArrayList();
	/// <summary>
	/// Starts at -1 so the first increment lands on index 0.
	/// </summary>
	private int currentText = -1;
	public bool upperOnly;

	void Awake() {
		StartCoroutine("GetTexts");
	}
	
	IEnumerator GetTexts() {
		WWW request = new WWW("http://cloud.ticker-feed.example/product/WT2014/frasi.php");
		yield return request;
		if (request.error != null) {
			Debug.Log(request.error);
			texts.Add("Welcome to the World Cup 2014 Calendar!");
			canStart = true;
		} else {
			texts = (ArrayList)JSON.JsonDecode(request.text);
			GetComponent<TextMesh>().text = (string)texts[0];
			canStart = true;
		}		
	}
	

	void FixedUpdate() {
	
		if (canStart) {
	
			if (transform.localPosition.x < -15) {
				currentText++;
				if (currentText == texts.Count) {
					currentText = 0;
				}
				if ((string)texts[currentText] != null)
					GetComponent<TextMesh>().text = (string)texts[currentText];
								
				// Restarts one full text width right of x 18, so the text slides in from off
				// screen. For example, a text 4 units wide starts at x 22.
				transform.localPosition = new Vector3(18+renderer.bounds.extents.x*2, transform.localPosition.y, transform.localPosition.z);
			}
			transform.localPosition = transform.localPosition + new Vector3(-0.06f, 0, 0);
			// Uppercased every step because each text switch restores the phrase's original
			// casing.
			if (upperOnly) GetComponent<TextMesh>().text = GetComponent<TextMesh>().text.ToUpper();
		}
	}

}
