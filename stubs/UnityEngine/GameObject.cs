// Stands in for the engine's GameObject: components, active state, tag and layer, find by name/path/tag, messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool keepOnLoad;
		internal bool live;
		Transform tr;
		string goName;

		public GameObject(string name) : this(name, true) { MakeLive(); }
		// An object that is not (yet) in the scene: a prefab asset, or a copy being built.
		internal GameObject(string name, bool asset)
		{
			goName = name;
			tr = new Transform();
			tr.gameObject = this;
			this.components.Add(tr);
		}

		public override string name { get { return goName; } set { goName = value; } }
		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any int is kept as the layer here; Unity accepts only layers 0 to 31.
		/// </summary>
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get { return activeSelfValue && (tr.parentValue == null || tr.parentValue.gameObject.activeInHierarchy); }
		}
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			if (live) StandIn.ActiveChanged(this, was);
		}

		// Puts this object and its children into the scene and wakes them when active.
		internal void MakeLive()
		{
			if (live) return;
			List<GameObject> all = new List<GameObject>();
			Collect(all, true);
			foreach (GameObject go in all) { go.live = true; StandIn.liveObjects.Add(go); }
			if (activeInHierarchy && !StandIn.building) StandIn.Activate(this);
		}

		internal void Collect(List<GameObject> into, bool includeInactive)
		{
			if (!includeInactive && !activeSelfValue) return;
			into.Add(this);
			foreach (Transform c in tr.children.ToArray()) c.gameObject.Collect(into, includeInactive);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(rc.type) == null && !rc.type.IsAbstract) AddComponent(rc.type);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (live && activeInHierarchy && !StandIn.building && c is Behaviour) ((Behaviour)c).Activate();
			return c;
		}

		// The older form that names the class: a MonoBehaviour of that class name from the loaded assemblies.
		public Component AddComponent(string className)
		{
			Type t = Resources.BehaviourType(className);
			if (t == null) { Debug.LogError("Can't add component because class '" + className + "' doesn't exist!"); return null; }
			return AddComponent(t);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>() { return Cast<T>(GetComponents(typeof(T))); }
		public Component[] GetComponents(Type type)
		{
			List<Component> r = new List<Component>();
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) r.Add(c);
			return r.ToArray();
		}
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
		Component GetComponentInChildren(Type type, bool includeInactive)
		{
			Component[] all = GetComponentsInChildren(type, includeInactive);
			return all.Length > 0 ? all[0] : null;
		}
		public T[] GetComponentsInChildren<T>() { return Cast<T>(GetComponentsInChildren(typeof(T), false)); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive)); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> r = new List<Component>();
			if (!includeInactive && !activeInHierarchy) return r.ToArray();
			List<GameObject> all = new List<GameObject>();
			Collect(all, includeInactive);
			foreach (GameObject go in all) r.AddRange(go.GetComponents(type));
			return r.ToArray();
		}
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
		public Component GetComponentInParent(Type type)
		{
			for (Transform t = tr; t != null; t = t.parentValue)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				Component c = t.gameObject.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}
		internal static T[] Cast<T>(Component[] a)
		{
			T[] r = new T[a.Length];
			for (int i = 0; i < a.Length; i++) r[i] = (T)(object)a[i];
			return r;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour && !c.destroyed && StandIn.Send((MonoBehaviour)c, methodName, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			string path = name.TrimStart('/');
			bool fromRoot = name.StartsWith("/");
			string[] parts = path.Split('/');
			foreach (GameObject go in StandIn.liveObjects.ToArray())
			{
				if (go.destroyed || go.name != parts[0] || (fromRoot && go.tr.parentValue != null)) continue;
				GameObject found = go;
				if (parts.Length > 1)
				{
					Transform t = go.tr.Find(path.Substring(parts[0].Length + 1));
					found = t != null ? t.gameObject : null;
				}
				if (found != null && found.activeInHierarchy) return found;
			}
			return null;
		}
		/// <summary>
		/// A tag that no object carries gives an empty array here, even if it was never defined;
		/// Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> r = new List<GameObject>();
			foreach (GameObject go in StandIn.liveObjects)
				if (!go.destroyed && go.tag == tag && go.activeInHierarchy) r.Add(go);
			return r.ToArray();
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			foreach (Component c in components.ToArray())
				if (!(c is Transform)) c.DestroyNow();
			foreach (Transform child in tr.children.ToArray()) child.gameObject.DestroyNow();
			if (tr.parentValue != null) tr.parentValue.children.Remove(tr);
			tr.parentValue = null;
			if (live) StandIn.liveObjects.Remove(this);
			live = false;
			tr.destroyed = true;
			destroyed = true;
		}
	}
}
