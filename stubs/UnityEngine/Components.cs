// Stand-in for the engine's other components and assets: Camera, Renderer, TrailRenderer,
// Material, TextMesh, AudioSource, AudioClip, Texture, Texture2D. Nothing is drawn or heard;
// their state is kept for the scripts and the host to read.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		/// <summary>The first enabled camera on an active object, in creation order.</summary>
		public static Camera main
		{
			// Unity picks the enabled camera tagged MainCamera. This stub ignores tags and takes
			// the first enabled camera it meets.
			get
			{
				foreach (GameObject g in Engine.sceneObjects)
					if (!g.destroyed && g.activeInHierarchy && g.camera is Camera c && c._enabled) return c;
				return null;
			}
		}

		float halfWidth => orthographicSize * Screen.width / Screen.height;

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * halfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / halfWidth + 1) / 2 * Screen.width, ((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height, p.z - c.z);
		}
	}

	public class Renderer : Component
	{
		Material _material = new Material();
		public bool enabled { get => _enabled; set => _enabled = value; }
		public Material material { get => _material; set => _material = value; }
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}
		internal override void OnCloned() => _material = new Material(_material);
	}

	public class TrailRenderer : Renderer
	{
		public float time = 1;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Material() { }
		public Material(Material source)
		{
			color = source.color; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset;
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioClip : Object { }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		internal byte[] data;
		public Texture2D() { }
		public Texture2D(byte[] data) { this.data = data; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, playOnAwake = true;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		/// <summary>
		/// Both PlayOneShot overloads do nothing here and leave isPlaying as it was, while Unity
		/// plays the clip on the source.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}
}
