/*
 * Bobs the medal hint text and its arrow up and down by up to 1/7 unit, one full cycle every 180
 * fixed steps. The arrow runs 45 degrees ahead of the text, so the two move out of step.
 */
using UnityEngine;

public class TutorialWinMedals : MonoBehaviour {

	public GameObject floatText;
	public GameObject floatArrow;
	
	private Vector3 startPosText;
	private Vector3 startPosArrow;
	private Vector3 VY;
	private float angle;

	// Use this for initialization
	void Awake () {

		startPosText = floatText.transform.localPosition;
		startPosArrow = floatArrow.transform.localPosition;
	}
	
	void FixedUpdate () {
		angle+=2f;
		float floatY = (Mathf.Sin (Mathf.Deg2Rad * angle));
		float floatY2 = (Mathf.Sin (Mathf.Deg2Rad * (angle+45)));
		floatText.transform.localPosition = startPosText + new Vector3(0, floatY/7,0);
		floatArrow.transform.localPosition = startPosArrow + new Vector3(0, floatY2/7,0);
	}
}
