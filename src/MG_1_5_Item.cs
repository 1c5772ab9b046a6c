using UnityEngine;

/// <summary>
/// Draggable puzzle piece; it counts as placed while inside the trigger named "Position_" plus its
/// pieceID.
/// </summary>
public class MG_1_5_Item : MonoBehaviour {

	private float posX, targetPosX, posY, targetPosY, diffX, diffY;
	public float moveRangeX = 10, moveRangeY = 7.5f;
	
	private bool canMove;
	
	public int pieceID;
	public MG_1_5_MAIN main;
	
	public AudioClip click, deClick;
	
	void Awake () {
		// A random depth offset of up to 0.5 either way keeps overlapping pieces from sharing the
		// same depth.
		transform.position += new Vector3(0,0,Random.Range(-0.5f, 0.5f));
		posX = transform.position.x;
		posY = transform.position.y;
	}
	
	void Update () {
		// GET THE DRAG POSITION
		if(Input.touchCount > 0) {
			Touch t = Input.GetTouch(0);
			Vector3 p = Camera.main.ScreenToWorldPoint(new Vector3(t.position.x, t.position.y, 0));
			targetPosX = p.x;
			targetPosY = p.y;
		}
		else if(Input.GetMouseButton(0)) {
			Vector3 p = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			targetPosX = p.x;
			targetPosY = p.y;
		}
	}
	
	void OnMouseDown () {
		audio.PlayOneShot(click);
		if(!main.gameRunning) {
			return;
		}
		// WHEN THE PIECE IS CLICKED, SET CAN MOVE
		canMove = true;
		// CALCULATE THE DIFFERECE FROM THE CENTER
		Vector3 t = Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition;
		Vector3 p = Camera.main.ScreenToWorldPoint(new Vector3(t.x, t.y, 0));
		// Grab offsets on both axes keep the piece from jumping to center under the finger.
		diffX = (transform.position.x-p.x);
		diffY = (transform.position.y-p.y);
	}
	
	void OnMouseUp () {
		// WHEN THE PIECE IS RELEASED, UNSET CAN MOVE
		audio.PlayOneShot(deClick);
		canMove = false;
	}
	
	void FixedUpdate () {
		// Once all pieces are placed, dragging is disabled for every piece.
		if(main.placedPieces == main.pieces) {
			canMove = false;
		}
		
		// SET THE X POSITION  AND Y OF THE PIECE TO A TARGET CALCULATED FROM DRAG
		if(canMove) {
			posX = Mathf.SmoothStep(posX, targetPosX+diffX, 0.75f);
			posX = Mathf.Clamp(posX, -moveRangeX, moveRangeX);
			
			posY = Mathf.SmoothStep(posY, targetPosY+diffY, 0.75f);
			posY = Mathf.Clamp(posY, -moveRangeY, moveRangeY);
			
			transform.position = new Vector3(posX, posY, transform.position.z);
		}
	}
	
	void OnTriggerEnter (Collider coll) {
		// IF THE PIECE IS IN THE POSITION TRIGGER WIN AND UPDATE COUNTER
		if(coll.gameObject.name == "Position_"+pieceID) {
			// Entering adds one and leaving removes one, so placedPieces counts the pieces
			// currently inside their own slots.
			main.placedPieces++;
		}
	}
	
	void OnTriggerExit (Collider coll) {
		// IF THE PIECE LEAVES, LET THE GAME CONTINUE
			if(coll.gameObject.name == "Position_"+pieceID) {
			main.placedPieces--;
		}
	}
	
	void OnTriggerStay (Collider coll) {
		// IS IT IS WINNING LERP TO THE FINAL POSITION
		if(coll.gameObject.name == "Position_"+pieceID && !canMove) {
			posX = Mathf.SmoothStep(posX, coll.transform.position.x, 0.35f);
			posY = Mathf.SmoothStep(posY, coll.transform.position.y, 0.35f);
			transform.position = new Vector3(posX, posY, transform.position.z);
		}
	}
}
