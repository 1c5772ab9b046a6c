/*
 * Turns taps into climbing steps. Each fresh one-finger touch calls DoStep, which plays a cycling
 * step sound, flips between two walking textures and adds to the progress totals. FixedUpdate
 * eases the step group, the background and the player toward positions derived from those totals,
 * so the stairs scroll past as the player climbs. After the last step, the player reports to main
 * and loops a finish animation.
 */
using UnityEngine;

public class MG_1_3_Player : MonoBehaviour {
	
	public MG_1_3_MAIN main;

	public GameObject stepGroup;
	public GameObject background;
	public GameObject mySprite;

	public Texture2D stepOne;
	public Texture2D stepTwo;
	public Texture2D stepStand;
	public Texture2D stepFinish;
	 
	Vector3 groupVelocity;
	Vector3 backgroundVelocity;
	Vector3 playerVelocity;

	Vector3 startPosGroup;
	Vector3 startPosBG;
	Vector3 startPosPlayer;
	Vector3 startScalePlayer;

	float stepX = 2.0f;
	float stepY = 1.5f;
	bool alternateStep;
	bool stepped;
	int steps;
	float progressX;
	float progressY;

	public AudioClip step1;
	public AudioClip step2;
	public AudioClip step3;
	public AudioClip stepFinal;

	AudioSource AS1;
	AudioSource AS2;
	AudioSource AS3;
	AudioSource ASF;

	int stepSound = 1;

	void Start()
	{
		AS1 = gameObject.AddComponent<AudioSource>(); AS1.volume = 0.3f;
		AS2 = gameObject.AddComponent<AudioSource>(); AS2.volume = 0.3f;
		AS3 = gameObject.AddComponent<AudioSource>(); AS3.volume = 0.3f;
		ASF = gameObject.AddComponent<AudioSource>();

		startPosGroup = stepGroup.transform.localPosition;
		startPosBG = background.transform.localPosition;
		startPosPlayer = transform.localPosition;
		startScalePlayer = transform.localScale;
	}

	void Update()
	{
		if(main.gameRunning)
		{
			// Each touch gives one step: a single finger steps once, and all fingers must lift
			// before the next step counts, while two or more fingers change nothing.
			if(Input.touchCount == 1)
			{
				if(!stepped)
				{
					stepped = true;
					DoStep();
				}
			}
			else if(Input.touchCount == 0)
			{
				if(stepped)
				{ stepped = false; }
			}

			// SaveTimer clears main.gameRunning, so this block runs only once.
			if(steps == main.totalSteps)
			{ 
				mySprite.renderer.material.mainTexture = stepStand;	
				main.SaveTimer();
				InvokeRepeating("ScaleTex", 0.3f, 0.3f);
			}

		}
	 }
	
	void FixedUpdate()
	{
		// The group moves back by 24/25 of the progress and the player forward by 1/25. One step
		// of 2.0 therefore shifts them by 1.92 and 0.08, which is 2.0 apart in all. The background
		// moves only progressY/12, giving depth.
		Vector3 toPosGroup = new Vector3((startPosGroup.x - (progressX - (progressX/25))), (startPosGroup.y - (progressY - (progressY/25))), startPosGroup.z);
		stepGroup.transform.localPosition = Vector3.SmoothDamp(stepGroup.transform.localPosition, toPosGroup, ref groupVelocity, 0.025f);

		Vector3 toPosBG = new Vector3(startPosBG.x, startPosBG.y - progressY/12, startPosBG.z);
		background.transform.localPosition = Vector3.SmoothDamp(background.transform.localPosition, toPosBG, ref backgroundVelocity, 0.025f);

		Vector3 toPosPlayer = new Vector3(startPosPlayer.x + progressX/25, startPosPlayer.y + progressY/25, startPosPlayer.z);
		transform.localPosition = Vector3.SmoothDamp(transform.localPosition, toPosPlayer, ref playerVelocity, 0.025f);
	}

	void DoStep()
	{  
		steps++;
		
		if(steps < main.totalSteps)
		{
			// Steps below totalSteps cycle through sounds 1, 2 and 3; the final step plays
			// stepFinal.
			switch(stepSound)
			{
			case 1: AS1.PlayOneShot(step1); break;
			case 2: AS2.PlayOneShot(step2); break;
			case 3: AS3.PlayOneShot(step3); break;
			}
			
			if(stepSound == 3)
			{ stepSound = 1; }
			else
			{ stepSound++; }
		}
		else
		{ ASF.PlayOneShot(stepFinal); }

		progressX += stepX;
		progressY += stepY;

		// alternateStep starts false, so the first step shows stepTwo.
		if(alternateStep)
		{
			mySprite.renderer.material.mainTexture = stepOne;
		}
		else
		{ mySprite.renderer.material.mainTexture = stepTwo; 
		}
			
		alternateStep = !alternateStep;

		// Clears any pending "MidStep" call before the mid-step pose is scheduled again.
		CancelInvoke("MidStep");
		Invoke("MidStep", 0.1f);
	}

	void ScaleTex()
	{
		mySprite.renderer.material.mainTexture = stepFinish;

		// Every 0.3 s, the player alternates between its start scale and a version 5% taller.
		if(alternateStep)
		{ transform.localScale = startScalePlayer; }
		else
		{ transform.localScale = new Vector3(startScalePlayer.x, startScalePlayer.y*1.05f, startScalePlayer.z); }

		alternateStep = !alternateStep;
	}

	void MidStep()
	{
		if(main.gameRunning)
		{
			mySprite.renderer.material.mainTexture = stepStand;	
		}
	}
}
