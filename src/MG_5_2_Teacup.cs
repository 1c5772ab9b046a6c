/*
 * A tap on the cup tips the teapot to 20°, stops the timer through SaveTimer and halts the clock
 * hands.
 */
using UnityEngine;

public class MG_5_2_Teacup : MonoBehaviour {
	
	public MG_5_2_MAIN main;
	public MG_5_2_Teapot teapot;
	public MG_5_2_Lancette tickers;
	
	void OnMouseDown ()
	{
		teapot.targetAngle = 20;
		main.SaveTimer();
		tickers.CancelInvoke ("AddHour");
		tickers.CancelInvoke ("AddSecond");
	}
}
