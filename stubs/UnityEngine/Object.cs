// Stand-in for the engine's object model: Object, GameObject, Component, Behaviour, Transform.
// Destroy takes effect at the end of the frame; Instantiate clones a whole hierarchy with its
// inner references pointed at the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;
		public virtual string name { get => _name; set => _name = value; }

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name + " (" + GetType().Name + ")";

		public static void Destroy(Object obj)
		{
			if (obj) Engine.pendingDestroy.Add(obj);
		}

		public static Object Instantiate(Object original)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(src, map);
			clone.name = src.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			Engine.Awaken(clone);
			return original is Component ? map[original] : clone;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Instantiate(original);
			Transform t = (o as GameObject)?.transform ?? ((Component)o).transform;
			t.position = position;
			// The rotation argument is ignored and the angles are set to zero. Unity gives the
			// clone that rotation.
			t.localEulerAngles = Vector3.zero;
			return o;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { layer = src.layer, isStatic = src.isStatic };
			go.activeSelf_ = src.activeSelf_;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.localEulerAngles = src.transform.localEulerAngles;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children)
				CloneTree(child.gameObject, map).transform.SetParentRaw(go.transform);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			to._enabled = from._enabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, Remap(f.GetValue(from), map));
			to.OnCloned();
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is Array a && !a.GetType().GetElementType().IsPrimitive)
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return v;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf_ = true;
		internal bool isPrefab;
		public int layer;
		public bool isStatic;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.sceneObjects.Add(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public bool activeInHierarchy => activeSelf_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (activeSelf_ == value) return;
			var before = new List<Component>();
			foreach (GameObject g in Engine.Tree(this))
				if (g.activeInHierarchy) before.AddRange(g.components);
			activeSelf_ = value;
			if (isPrefab) return;
			if (value) Engine.Awaken(this);
			else
				foreach (Component c in before)
					if (c is MonoBehaviour mb && mb._enabled)
					{
						Engine.coroutines.RemoveAll(r => r.owner == mb);
						Engine.Call(mb, "OnDisable");
					}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			Attach(c);
			// While Engine.building is set, Awake and OnEnable wait until LoadLevel awakens the
			// finished level. Unity's AddComponent runs Awake at once on an active object.
			if (!Engine.building && !isPrefab && activeInHierarchy) Engine.AwakeComponent(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed) return t;
			return null;
		}

		public void SendMessage(string method) => SendMessage(method, null);

		public void SendMessage(string method, object value)
		{
			bool received = false;
			// Each script gets the message even when its object is inactive. Unity sends no
			// messages to inactive objects.
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && Engine.Call(mb, method, value)) received = true;
			if (!received) Debug.Log("SendMessage " + method + " has no receiver!");
		}

		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Camera camera => GetComponent<Camera>();

		public static GameObject Find(string path) => Engine.Find(path, false);
	}

	public class Component : Object
	{
		internal bool _enabled = true;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public void SendMessage(string method) => gameObject.SendMessage(method, null);
		public void SendMessage(string method, object value) => gameObject.SendMessage(method, value);
		public AudioSource audio => gameObject.audio;
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.collider;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Camera camera => gameObject.camera;
		internal virtual void OnCloned() { }
	}

	public class Behaviour : Component
	{
		public bool enabled
		{
			get => _enabled;
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy && !gameObject.isPrefab)
					Engine.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class Transform : Component
	{
		Vector3 local, scale = Vector3.one, euler;
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get => local; set => local = value; }
		public Vector3 localScale { get => scale; set => scale = value; }
		public Vector3 localEulerAngles
		{
			get => new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z));
			set => euler = value;
		}
		static float Wrap(float a) { a %= 360f; return a < 0 ? a + 360f : a; }

		public Vector3 lossyScale => _parent == null ? scale : Vector3.Scale(_parent.lossyScale, scale);

		public Vector3 position
		{
			// The parent's rotation plays no part in position. Unity turns the local offset by the
			// parent's rotation before adding it.
			get => _parent == null ? local : _parent.position + Vector3.Scale(_parent.lossyScale, local);
			set
			{
				if (_parent == null) { local = value; return; }
				Vector3 s = _parent.lossyScale, d = value - _parent.position;
				local = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
			}
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		// Turned by z, then by y; a turn about x is left out.
		public Vector3 right => Turn(new Vector3(Mathf.Cos(euler.z * Mathf.Deg2Rad), Mathf.Sin(euler.z * Mathf.Deg2Rad), 0));
		public Vector3 up => Turn(new Vector3(-Mathf.Sin(euler.z * Mathf.Deg2Rad), Mathf.Cos(euler.z * Mathf.Deg2Rad), 0));
		Vector3 Turn(Vector3 v)
		{
			float y = euler.y * Mathf.Deg2Rad;
			return new Vector3(v.x * Mathf.Cos(y), v.y, -v.x * Mathf.Sin(y));
		}

		public Transform parent
		{
			get => _parent;
			set
			{
				Vector3 world = position, worldScale = lossyScale;
				SetParentRaw(value);
				position = world;
				Vector3 ps = _parent == null ? Vector3.one : _parent.lossyScale;
				scale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
			}
		}

		internal void SetParentRaw(Transform p)
		{
			_parent?.children.Remove(this);
			_parent = p;
			p?.children.Add(this);
		}

	}
}
