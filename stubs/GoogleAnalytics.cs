// Stand-in for the analytics plug-in: a script whose Awake sets the static instance; LogScreen
// prints "analytics: <text>".
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics instance;

	void Awake() { instance = this; }

	public void LogScreen(string title) => System.Console.WriteLine("analytics: " + title);
}
