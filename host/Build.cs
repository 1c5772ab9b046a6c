// Helpers the scene builders share: objects placed in their parent's space, blank sprites,
// tappable buttons, text. Art is blank: a Renderer with an empty material.
using UnityEngine;

static class Build
{
	public static GameObject Obj(string name, GameObject parent, float x, float y, float z, float sx = 1, float sy = 1)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		g.transform.localScale = new Vector3(sx, sy, 1);
		return g;
	}

	public static GameObject Sprite(string name, GameObject parent, float x, float y, float z, float sx = 1, float sy = 1, bool visible = true)
	{
		GameObject g = Obj(name, parent, x, y, z, sx, sy);
		g.AddComponent<Renderer>().enabled = visible;
		return g;
	}

	/// <summary>A sprite that can be tapped and makes its click sound.</summary>
	public static GameObject Button(string name, GameObject parent, float x, float y, float z, float sx = 1, float sy = 1)
	{
		GameObject g = Sprite(name, parent, x, y, z, sx, sy);
		g.AddComponent<Collider>();
		g.AddComponent<AudioSource>().playOnAwake = false;
		return g;
	}

	public static TextMesh Text(string name, GameObject parent, float x, float y, float z, string text = "")
	{
		GameObject g = Sprite(name, parent, x, y, z);
		TextMesh t = g.AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	/// <summary>A blank overlay that a tap closes (KillScreen on its close button).</summary>
	public static GameObject ClosableScreen(string name)
	{
		GameObject screen = Sprite(name, null, 0, 0, 0, 17.8f, 10);
		Button("Close", screen, 0, 0, -0.5f, 1, 1).AddComponent<KillScreen>();
		return Engine.MakePrefab(screen);
	}

	public static Texture2D Tex() => new Texture2D();
	public static AudioClip Clip() => new AudioClip();
}
