/*
 * Drives clock hands for MG_5_2_MAIN: StartCountdown ticks the minute hand 6° each second with a
 * sound, and after 4 s AddHour moves the hour hand 30° and starts the main game's timer.
 * MG_5_2_Teacup cancels both invokes on a tap.
 */
using UnityEngine;

public class MG_5_2_Lancette : MonoBehaviour {

	public MG_5_2_MAIN main;
	public GameObject minutesTicker;
	public GameObject hourTicker;
	public AudioClip tick;
	
	// Use this for initialization
	void Start () {
		float minutesStart = 330f;
		minutesTicker.transform.localEulerAngles += new Vector3(0, 0, minutesStart);
		
		float hourStart = 360f/3f;
		hourTicker.transform.localEulerAngles += new Vector3(0, 0, hourStart);
	}
	
	public void StartCountdown ()
	{
		InvokeRepeating("AddSecond", 0.0001f, 1f);
		Invoke ("AddHour", 4f);
	}
	
	void AddSecond ()
	{
		audio.volume = 0.3f;
		audio.PlayOneShot(tick);
		minutesTicker.transform.localEulerAngles += new Vector3(0, 0, 360/60);
	}
	
	void AddHour ()
	{
		main.StartTimer();
		audio.Play();
		audio.volume = 0.5f;
		hourTicker.transform.localEulerAngles += new Vector3(0, 0, 360/12);
	}
	
	void FixedUpdate ()
	{
		// This also runs before StartTimer; each tick or AddHour resets the volume.
		if(!main.gameRunning){
			audio.volume -= 0.003f;
		}
	}
}
