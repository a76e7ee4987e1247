// Stands in for the engine's MonoBehaviour, its yield instructions and Coroutine: Invoke and coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object waitFor;          // what the last step yielded
		internal float resumeTime;        // for WaitForSeconds
		internal int stepFrame;           // frame of the last step
		internal Coroutine() { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time) { StandIn.AddInvoke(this, methodName, time); }

		public Coroutine StartCoroutine(IEnumerator routine) { return StandIn.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			object r = StandIn.Invoke(this, methodName, value);
			IEnumerator e = r as IEnumerator;
			if (e == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return StandIn.StartCoroutine(this, e, methodName);
		}
		public void StopCoroutine(IEnumerator routine) { StandIn.StopCoroutine(this, routine, null); }
		public void StopCoroutine(string methodName) { StandIn.StopCoroutine(this, null, methodName); }
		public void StopAllCoroutines() { StandIn.StopAll(this); }
	}
}
