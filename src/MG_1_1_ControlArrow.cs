/*
 * Turns a press that starts on this collider into a held input: every physics step until all
 * touches lift, it sends targetFunction to targetObject.
 */
using UnityEngine;

public class MG_1_1_ControlArrow : MonoBehaviour {

	public GameObject targetObject;
	public string targetFunction;

	bool touching;



	void Update()
	{
		if(touching)
		{
			if(Input.touchCount == 0)
			{
				touching = false;
			}
		}
	}

	void FixedUpdate()
	{
		if(touching)
		{
			targetObject.SendMessage(targetFunction);
		}
	}
	
	void OnMouseDown()
	{
		touching = true;
	}
}
