using UnityEngine;

public class CalendarScroller : MonoBehaviour
{
	private float  threshold    = 20f;
	private float  dividerX     = 1.1f;
	private float  dividerY     = 1.1f;
	private float  touchDistance;
	
	private float  scrollY      = 0;
	private float  scrollX      = 0;
	
	private Vector2 nowPos      = Vector2.zero;
	private Vector2 oldPos      = Vector2.zero;
	
	private bool canScrollAll   = false;
	
	private bool outBoundX      = false;
	private bool outBoundY      = false;
	
	private float GoBackX       = 0;
	private float GoBackY       = 0;
	
	public bool  canScrollX     = true;
	public bool  canScrollY     = true;
	
	public bool  followTarget   = false;
	public Mongolfiera balloon;

	private float camSize;

	public float TOP;
	public float LEFT;
	public float RIGHT;
	public float BOTTOM;

	private float V1;
	private float V2;
	private float V3;

	void Start()
	{
		threshold = Screen.height / 30;
		Invoke("CamSize", 0.2f);
	}
	
	private void CamSize()
	{
		camSize = GameObject.Find("Main Camera").camera.orthographicSize * 2;
	}
	
	void Update()
	{
		if(balloon.canMove)
		{
			return;
		}

		// BOUNDARIES
		
		float S_width = Screen.width;
		float S_height = Screen.height;
		float _Ratio = (S_height / S_width) * 9.5f;
		
		#if UNITY_ANDROID && !UNITY_EDITOR
		LEFT = -((S_width / S_height) * _Ratio);
		RIGHT = (S_width / S_height) * _Ratio;
		#else
		LEFT = -((S_width / S_height) * _Ratio);
		RIGHT = (S_width / S_height) * _Ratio;
		#endif
		
		// END BOUNDARIES

		if(!followTarget)
		{
			canScrollAll = true;
		}
		else
		{
			canScrollAll = false;
		}
		
		// TOUCH_DRAG_MAP
		if(canScrollAll && !followTarget && Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			
			oldPos = nowPos;
			nowPos = touch.position;
			
			if (touch.phase == TouchPhase.Began)
			{
				oldPos = nowPos;
			}
			
			dividerX 		= 1;
			dividerY 		= 1;
			
			touchDistance 	+= Vector2.Distance(oldPos, nowPos);
			
			if(touchDistance > threshold)
			{
				scrollX = (nowPos.x - oldPos.x) * (camSize / Screen.height);
				scrollY = (nowPos.y - oldPos.y) * (camSize / Screen.height);
			}
			
		}
		
		// MOUSESCROLL_EDITOR_MAP
		else if(Input.GetAxis("Mouse ScrollWheel") != 0 && !followTarget)
		{
			dividerX = 1;
			dividerY = 1;
			
			scrollX -= Input.GetAxis("Mouse ScrollWheel") / 1.6f;
		}
		
		// DECCELERAZIONE DELLA MAPPA (TOUCH && MOUSE)
		else
		{
			touchDistance = 0;
			
			if(!followTarget)
			{
				if(Input.touchCount == 0)
				{
					dividerX += 0.025f;
					dividerY += 0.025f;
					scrollX /= dividerX;
					scrollY /= dividerY;
				}
			}
			else
			{
				
			}
		}
		
		if(!canScrollX)
		{
			scrollX = 0;
		}
			
		if(!canScrollY)
		{
			scrollY = 0;
		}
		
		// Spostamento in relatà della mappa in base allo scroll dell'utente
		Move();
	}
	
	private void Move()
	{
		outBoundX = false;
		outBoundY = false;

		#if UNITY_ANDROID && !UNITY_EDITOR
		
		if(transform.position.x > RIGHT) 
		{
			GoBackX = transform.position.x - RIGHT;
			outBoundX = true;
		}
		
		else if(transform.position.x < LEFT) 
		{
			GoBackX = transform.position.x - LEFT;
			outBoundX = true;
		}
		
		else
		{
			GoBackX = 0;
		}
		
		if(transform.position.y < TOP)
		{
			GoBackY = transform.position.y - TOP;
			outBoundY = true;
		}
		
		else if(transform.position.y > BOTTOM) 
		{
			GoBackY = transform.position.y - BOTTOM;
			outBoundY = true;
		}
		
		else
		{
			GoBackY = 0;
		}
		
		#else
		
		if(transform.position.x > RIGHT) 
		{
			GoBackX = transform.position.x - RIGHT;
			outBoundX = true;
		}
		
		else if(transform.position.x < LEFT) 
		{
			GoBackX = transform.position.x - LEFT;
			outBoundX = true;
		}
		
		else
		{
			GoBackX = 0;
		}
		
		if(transform.position.y < TOP)
		{
			GoBackY = transform.position.y - TOP;
			outBoundY = true;
		}
		
		else if(transform.position.y > BOTTOM) 
		{
			GoBackY = transform.position.y - BOTTOM;
			outBoundY = true;
		}
		
		else
		{
			GoBackY = 0;
		}
		
		#endif
		
		if(outBoundX)
		{
			scrollX /= 7;
		}

		if(outBoundY)
		{
			scrollY /= 7;
		}

		#if UNITY_ANDROID && !UNITY_EDITOR
		// NEXUS 7
		transform.position -= new Vector3(((GoBackX / 6) + scrollX),
		((GoBackY / 6) + scrollY),
		0);
		
		#else
		// STANDARD AND UNITY EDITOR
		transform.position -= new Vector3((GoBackX / 6) + scrollX,
		(GoBackY / 6) + scrollY,
		0);
		
		#endif
	}
}
