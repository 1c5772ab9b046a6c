// Stand-in for the engine's MonoBehaviour: messages found by name, Invoke and coroutines run by
// the frame loop in Engine.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string method, float time) => InvokeRepeating(method, time, -1);

		public void InvokeRepeating(string method, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Pending { owner = this, method = method, due = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke() => Engine.invokes.RemoveAll(p => p.owner == this);
		public void CancelInvoke(string method) => Engine.invokes.RemoveAll(p => p.owner == this && p.method == method);
		public bool IsInvoking(string method) => Engine.invokes.Exists(p => p.owner == this && p.method == method);

		public Coroutine StartCoroutine(string method) => StartCoroutine(method, null);

		public Coroutine StartCoroutine(string method, object value)
		{
			var m = Engine.FindMethod(GetType(), method);
			if (m == null) { Debug.Log("Coroutine '" + method + "' couldn't be started!"); return null; }
			var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
			return Engine.StartRoutine(this, routine, method);
		}

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine, null);
	}

	/// <summary>
	/// Unlike Unity, where Coroutine derives from YieldInstruction, this class has no base type.
	/// </summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done;
		internal int resumeFrame;
		internal float resumeTime;
		internal Coroutine waitFor;
	}

	/// <summary>
	/// Unlike Unity, where WaitForSeconds derives from YieldInstruction, this class has no base
	/// type.
	/// </summary>
	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class HideInInspector : System.Attribute { }
}
