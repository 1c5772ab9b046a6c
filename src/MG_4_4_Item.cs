/*
 * A draggable puzzle piece: Update tracks the touch or held mouse, OnMouseDown arms dragging with
 * a grab offset, and FixedUpdate eases the piece after the pointer. Trigger callbacks keep
 * MG_4_4_MAIN.placedPieces counting pieces inside their own slot, named "Position_" plus pieceID,
 * and a released piece in its slot is pulled onto it.
 */
using UnityEngine;

public class MG_4_4_Item : MonoBehaviour {

	public float moveRangeX = 10;
	public float moveRangeY = 7.5f;
	
	private float posX;
	private float targetPosX;
	private	float posY;
	private float targetPosY;
	
	private float diffX;
	private float diffY;
	private bool canMove;
	public int pieceID;
	
	public MG_4_4_MAIN main;
	
	public AudioClip click;
	public AudioClip deClick;
	
	// Use this for initialization
	void Awake () {
		transform.position += new Vector3(0, 0, Random.Range(-0.5f, 0.5f));
		posX = transform.position.x;
		posY = transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount > 0){ 
			Touch thisTouch = Input.GetTouch(0);
			// Every piece updates its target, dragged or not; only the one with canMove set
			// follows it.
			Vector3 convertPos = Camera.main.ScreenToWorldPoint(new Vector3(thisTouch.position.x, thisTouch.position.y, 0));
			targetPosX = convertPos.x;
			targetPosY = convertPos.y;
		}else if(Input.GetMouseButton(0)){
			Vector3 convertPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			targetPosX = convertPos.x;
			targetPosY = convertPos.y;
		}
	}
	
	void OnMouseDown ()
	{
		audio.PlayOneShot(click);
		if(!main.gameRunning) return;
		canMove = true;
		Vector3 inputPos = Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition;
		Vector3 convertPos = Camera.main.ScreenToWorldPoint(new Vector3(inputPos.x, inputPos.y, 0));
		// The offset keeps the grab point under the finger, so the piece does not jump its centre
		// to the touch.
		diffX = transform.position.x - convertPos.x;
		diffY = transform.position.y - convertPos.y;
	}
	
	void OnMouseUp ()
	{
		audio.PlayOneShot(deClick);
		canMove = false;
	}
	
	void FixedUpdate ()
	{
		if(main.placedPieces == main.pieces){
			canMove = false;
		}
		
		if(canMove){
			// SmoothStep with t 0.75 covers 0.84 of the gap per physics step (0.75² × (3 − 1.5));
			// the clamp then holds the piece within ±moveRangeX and ±moveRangeY.
			posX = Mathf.SmoothStep(posX, targetPosX + diffX, 0.75f);
			posX = Mathf.Clamp(posX, -moveRangeX, moveRangeX);
			posY = Mathf.SmoothStep(posY, targetPosY + diffY, 0.75f);
			posY = Mathf.Clamp(posY, -moveRangeY, moveRangeY);

			transform.position = new Vector3(posX, posY, transform.position.z);
		}
	}
	
	void OnTriggerEnter (Collider coll)
	{
		if(coll.gameObject.name == "Position_" + pieceID){
			main.placedPieces++;
		}
	}
	
	void OnTriggerExit (Collider coll)
	{
		if(coll.gameObject.name == "Position_" + pieceID){
			main.placedPieces--;
		}
	}
	
	void OnTriggerStay (Collider coll)
	{
		if(coll.gameObject.name == "Position_" + pieceID && canMove == false){
			// With t 0.35 this covers about 0.28 of the gap per step; posX and posY change too, so
			// a later drag starts from the snapped spot.
			posX = Mathf.SmoothStep(posX, coll.transform.position.x, 0.35f);
			posY = Mathf.SmoothStep(posY, coll.transform.position.y, 0.35f);
			
			transform.position = new Vector3(posX, posY, transform.position.z);
		}
	}
}
