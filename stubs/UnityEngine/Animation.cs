// Stands in for the engine's animation and particles (Animation, Animator, AnimatorStateInfo, AnimationCurve, Keyframe,
// ParticleSystem): the values set are kept and curves evaluate for real; nothing moves by itself, but a clip's end event
// that the start gives an animator is raised when the clip would end, and a state the start gives an exit goes on to the
// next state then; a transition the start gives leads to its state when its parameter takes its value.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Keyframe
	{
		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }
	}

	[Serializable]
	public class AnimationCurve
	{
		List<Keyframe> k = new List<Keyframe>();
		public AnimationCurve(params Keyframe[] keys) { if (keys != null) this.keys = keys; }
		public AnimationCurve() { }
		public Keyframe[] keys
		{
			get { return k.ToArray(); }
			set { k = new List<Keyframe>(value); k.Sort((a, b) => a.time.CompareTo(b.time)); }
		}
		// Cubic Hermite between the keys around time; clamped outside them.
		public float Evaluate(float time)
		{
			if (k.Count == 0) return 0f;
			if (time <= k[0].time) return k[0].value;
			if (time >= k[k.Count - 1].time) return k[k.Count - 1].value;
			int i = 1;
			while (k[i].time < time) i++;
			Keyframe a = k[i - 1], b = k[i];
			float dt = b.time - a.time;
			if (dt <= 0f) return b.value;
			if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
			float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
			return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * dt * a.outTangent
				+ (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * dt * b.inTangent;
		}
	}

	public class Animation : Behaviour
	{
		public bool Play() { return true; }
		public bool Play(string animation) { return true; }
	}

	public struct AnimatorStateInfo
	{
		internal string stateName;
		public bool IsName(string name) { return stateName != null && (name == stateName || name.EndsWith("." + stateName)); }
	}

	public class Animator : Behaviour
	{
		// An event of the animator's clips (the engine keeps them in the clip assets): a change of the parameter plays a
		// clip of that length, at whose end the function is sent to the animator's object. StandIn.AddClipEvent sets it.
		internal class ClipEvent
		{
			public string parameter;
			public float seconds;
			public string function;
		}
		internal List<ClipEvent> clipEvents = new List<ClipEvent>();

		Dictionary<string, object> parameters = new Dictionary<string, object>();
		// A state whose clip leads on to the next state at its end (the controller's transition), with the clip's length.
		// StandIn.AddStateExit sets it.
		internal class StateExit
		{
			public string state;
			public float seconds;
			public string next;
		}
		internal List<StateExit> exits = new List<StateExit>();
		// A transition of the controller: the parameter set to the value leads to the state. StandIn.AddTransition sets it.
		internal class Transition
		{
			public string parameter;
			public object value;
			public string state;
		}
		internal List<Transition> transitions = new List<Transition>();

		string state;
		public void Play(string stateName)
		{
			state = stateName;
			foreach (StateExit e in exits)
				if (e.state == stateName) StandIn.QueueClipEnd(e.seconds, () => { if (state == e.state && !destroyed) state = e.next; });
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { AnimatorStateInfo i = new AnimatorStateInfo(); i.stateName = state; return i; }
		public void SetBool(string name, bool value) { Set(name, value, false); }
		public void SetFloat(string name, float value) { Set(name, value, false); }
		public void SetInteger(string name, int value) { Set(name, value, false); }
		public void SetTrigger(string name) { Set(name, true, true); }

		void Set(string name, object value, bool trigger)
		{
			object old;
			bool changed = trigger || !parameters.TryGetValue(name, out old) || !Equals(old, value);
			parameters[name] = value;
			foreach (Transition t in transitions)
				if (t.parameter == name && Equals(t.value, value) && state != t.state) Play(t.state);
			if (changed)
				foreach (ClipEvent e in clipEvents)
					if (e.parameter == name)
					{
						string function = e.function;
						StandIn.QueueClipEnd(e.seconds, () => { if (!destroyed && gameObject.activeInHierarchy) gameObject.SendMessage(function); });
					}
		}
	}

	public class ParticleSystem : Component
	{
		public float emissionRate { get; set; } = 10f;
		public Color startColor { get; set; } = Color.white;
		public void Play() { }
		public void Stop() { }
	}
}
