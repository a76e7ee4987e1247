// Stands in for the engine's Component and Behaviour: look-ups in self, children and parents, messages, enabled state.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } internal set { go = value; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public Renderer renderer { get { return go.GetComponent<Renderer>(); } }
		public Camera camera { get { return go.GetComponent<Camera>(); } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }

		internal override void DestroyNow()
		{
			if (destroyed) return;
			if (this is Transform) { Debug.LogError("Can't destroy Transform component of '" + go.name + "'."); return; }
			Behaviour b = this as Behaviour;
			if (b != null)
			{
				b.Deactivate();
				if (this is MonoBehaviour)
				{
					StandIn.StopAll((MonoBehaviour)this);
					StandIn.CancelInvokes((MonoBehaviour)this);
					if (b.awoken) StandIn.Call(this, "OnDestroy");
				}
			}
			go.components.Remove(this);
			destroyed = true;
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;
		internal bool awoken, onEnabled;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				if (go == null || !go.live || !go.activeInHierarchy || destroyed || StandIn.building) return;
				if (value) Activate(); else Deactivate();
			}
		}

		// Awake once, then OnEnable when enabled (the object is live and active).
		internal void Activate()
		{
			if (destroyed) return;
			if (!awoken)
			{
				awoken = true;
				StandIn.Call(this, "Awake");
			}
			if (enabledValue && !onEnabled && !destroyed && go.activeInHierarchy)
			{
				onEnabled = true;
				StandIn.Call(this, "OnEnable");
			}
		}
		internal void Deactivate()
		{
			if (!onEnabled) return;
			onEnabled = false;
			StandIn.Call(this, "OnDisable");
		}
	}
}
