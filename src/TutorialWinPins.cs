/*
 * Bobs the pins hint text around its starting local position by up to 1/7 unit, moving 2 degrees
 * along a sine wave each fixed step.
 */
using UnityEngine;

public class TutorialWinPins : MonoBehaviour {

    public GameObject floatText;
    private Vector3 startPosText;
    private Vector3 VY;
    private float angle;

    void Awake() {
        startPosText = floatText.transform.localPosition;
    }

    void FixedUpdate() {
        angle += 2f;
        float floatY = (Mathf.Sin(Mathf.Deg2Rad * angle));
        float floatY2 = (Mathf.Sin(Mathf.Deg2Rad * (angle + 45)));
        floatText.transform.localPosition = startPosText + new Vector3(0, floatY / 7, 0);
    }
}
