// The host: builds level 0, runs Awake, then reads one command a line from standard input and
// prints what a player would see. At the end of input it saves PlayerPrefs.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Input is read line by line until it ends, and PlayerPrefs are saved only after that.
	/// </summary>
	public static void Main()
	{
		Session.Start();
		string line;
		while ((line = Console.ReadLine()) != null) Session.Run(line);
		PlayerPrefs.Save();
	}
}

public static class Session
{
	/// <summary>
	/// The last touch position, reused by release and by the second half of tap.
	/// </summary>
	static Vector2 finger;

	/// <summary>A fresh world with level 0 built and awake.</summary>
	public static void Start()
	{
		// Reset comes before the level is registered and loaded, so each Start begins an empty
		// world.
		Engine.Reset();
		Engine.RegisterLevel(0, Level0.Build);
		Engine.LoadLevel(0);
	}

	public static void Frames(float seconds)
	{
		// The count is rounded: with a fixedDeltaTime of 0.02, wait 1 runs 50 steps, and zero or
		// negative seconds run none.
		for (int i = (int)Math.Round(seconds / Time.fixedDeltaTime); i > 0; i--) Engine.Step();
	}

	static void Touch(TouchPhase phase, Vector2 at)
	{
		// Each touch sets its phase and then runs one frame so scripts see it.
		finger = at;
		Input.SetTouch(phase, at);
		Engine.Step();
	}

	public static void Run(string line)
	{
		line = line.Trim();
		// Blank lines and lines starting with # are ignored; the command is the text before the
		// first space.
		if (line.Length == 0 || line.StartsWith("#")) return;
		int space = line.IndexOf(' ');
		string command = space < 0 ? line : line.Substring(0, space);
		string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
		// Bad numbers and unknown key names surface as these two exception types and are reported;
		// other errors are not caught.
		try { Do(command, arg, line); }
		catch (Exception e) when (e is FormatException || e is ArgumentException) { Console.WriteLine("bad command: " + line); }
	}

	static void Do(string command, string arg, string line)
	{
		switch (command)
		{
			case "wait": Frames(Number(arg)); break;
			case "press": Touch(TouchPhase.Began, Target(arg)); break;
			case "move": Touch(TouchPhase.Moved, Target(arg)); break;
			case "release": Touch(TouchPhase.Ended, finger); break;
			case "tap": Touch(TouchPhase.Began, Target(arg)); Touch(TouchPhase.Ended, finger); break;
			// Tilt only sets the x axis and runs no frame.
			case "tilt": Input.acceleration = new Vector3(Number(arg), 0, 0); break;
			case "wheel": Input.SetWheel(Number(arg)); Engine.Step(); break;
			// The key name is matched ignoring case.
			case "key": Input.SetKeyDown(Enum.Parse<KeyCode>(arg, true)); Engine.Step(); break;
			case "pause": Engine.SendToAll("OnApplicationPause", true); Engine.Step(); break;
			case "resume": Engine.SendToAll("OnApplicationPause", false); Engine.Step(); break;
			case "show": Console.WriteLine(Show(arg)); break;
			case "scene":
				foreach (GameObject g in Engine.SceneObjects.Where(g => g.activeInHierarchy)) Console.WriteLine(Engine.PathOf(g));
				break;
			case "prefs":
				// Ordinal sorting keeps the prefs in a fixed order.
				foreach (var p in PlayerPrefs.All.OrderBy(p => p.Key, StringComparer.Ordinal)) Console.WriteLine(p.Key + "=" + p.Value);
				break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
	}

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>"X Y" in screen pixels, or the path of an object: where it stands on the screen.</summary>
	static Vector2 Target(string arg)
	{
		// Two numbers are taken as screen pixels; anything else is looked up as a path, so a path
		// made of two numbers reads as coordinates.
		string[] xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
			&& float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
			return new Vector2(x, y);
		GameObject g = Engine.Find(arg, true);
		// An unknown path prints a message and leaves the touch at the last finger position.
		if (g == null) { Console.WriteLine(arg + " not found"); return finger; }
		return Engine.ScreenPoint(g);
	}

	public static string Show(string path)
	{
		GameObject g = Engine.Find(path, true);
		if (g == null) return path + " not found";
		Vector3 p = g.transform.position;
		// Invariant culture keeps decimal points fixed; renderer and text are appended only when
		// present.
		string s = string.Format(CultureInfo.InvariantCulture, "{0} active={1} pos=({2:F2}, {3:F2}, {4:F2})", path, g.activeInHierarchy, p.x, p.y, p.z);
		if (g.renderer) s += " renderer=" + g.renderer.enabled;
		if (g.GetComponent<TextMesh>() is TextMesh t) s += " text=\"" + t.text + "\"";
		return s;
	}
}
