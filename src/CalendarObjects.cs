/*
 * One property shows or hides the calendar, its squares, camera and balloon together.
 */
using UnityEngine;

public class CalendarObjects : MonoBehaviour
{
	public GameObject mainCalendar;
	public GameObject mainCaselle;
	public GameObject mainCamera;
	public GameObject mongolfiera;
	
	private bool _calendarActive = true;

	public bool calendarActive
	{
		get{return _calendarActive;}
		// The setter toggles all four objects at once.
		set 
		{
			_calendarActive = value;
			mainCalendar.SetActive(value);
			mainCaselle.SetActive(value);
			mainCamera.SetActive(value);
			mongolfiera.SetActive(value);
		}
	}
}
