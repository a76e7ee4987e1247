// Stands in for the engine's player loop (the engine has no such class; the name says it is a stand-in):
// live objects, messages by reflection, the frame (Start, Update, coroutines, Invoke, LateUpdate, end of frame, destroys),
// registered scenes and level loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class StandIn
	{
		internal static List<GameObject> liveObjects = new List<GameObject>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<InvokeEntry> invokes = new List<InvokeEntry>();
		static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static List<AsyncOperation> loads = new List<AsyncOperation>();
		static List<string> sceneNames = new List<string>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string dataPath;
		// True while a scene builder runs: as when the engine loads a scene, the objects are all made first and then
		// woken (Awake, OnEnable), so that the builder can wire their fields before Awake.
		internal static bool building;

		class InvokeEntry
		{
			public MonoBehaviour owner;
			public string name;
			public float time;
		}

		// Where Application.persistentDataPath (and so the PlayerPrefs file) points; set it for tests.
		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null)
				{
					string baseDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
					if (string.IsNullOrEmpty(baseDir)) baseDir = System.IO.Path.GetTempPath();
					dataPath = System.IO.Path.Combine(baseDir, "Zallezo");
				}
				System.IO.Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set { dataPath = value; }
		}

		// Tells the engine what a scene holds: the builder creates its objects when the scene is loaded.
		/// <summary>The player's version (the engine's bundle version), which the Java bridge gives as versionName.</summary>
		internal const string bundleVersion = "1.0.0";

		/// <summary>How the start tells the engine what a prefab holds beyond its blank placeholder.</summary>
		public static void RegisterPrefab(string path, Action<GameObject> build) { Resources.prefabBuilders[path] = build; }

		/// <summary>How the start gives a prefab that it builds a child at the path (made where missing, as assets like the
		/// prefab), with those components (added where missing); returns the child.</summary>
		public static GameObject PrefabChild(GameObject parent, string path, params Type[] components)
		{
			foreach (string name in path.Split('/'))
			{
				Transform t = parent.transform.Find(name);
				if (t == null)
				{
					GameObject child = parent.live ? new GameObject(name) : new GameObject(name, true);
					child.transform.SetParent(parent.transform, false);
					t = child.transform;
				}
				parent = t.gameObject;
			}
			foreach (Type type in components)
				if (parent.GetComponent(type) == null) parent.AddComponent(type);
			return parent;
		}

		/// <summary>Fills a behaviour's null widget fields with child objects, as a blank placeholder prefab's are.</summary>
		public static void FillFields(Component component) { Resources.FillFields(component); }

		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneNames.Add(name);
			scenes[name] = build;
		}

		// Forgets the PlayerPrefs held in memory, so that the next use reads the file again (as a new run would).
		public static void ReloadPlayerPrefs() { PlayerPrefs.Reload(); }

		// Presses a key for the next frame (GetKeyDown and GetKey during it; for a mouse button, KeyCode.Mouse0 + n).
		public static void PressKey(KeyCode key) { Input.Press(key); }

		// Gives the animator a clip whose end event calls the function on its object, played when the parameter changes.
		public static void AddClipEvent(Animator animator, string parameter, float clipSeconds, string function)
		{
			animator.clipEvents.Add(new Animator.ClipEvent { parameter = parameter, seconds = clipSeconds, function = function });
		}
		// Gives the animator's state a clip of that length at whose end the controller goes on to the next state.
		public static void AddStateExit(Animator animator, string state, float clipSeconds, string next)
		{
			animator.exits.Add(new Animator.StateExit { state = state, seconds = clipSeconds, next = next });
		}
		// Gives the animator's controller a transition to the state, taken when the parameter is set to the value.
		public static void AddTransition(Animator animator, string parameter, object value, string state)
		{
			animator.transitions.Add(new Animator.Transition { parameter = parameter, value = value, state = state });
		}
		// What happens when an animator's clip ends: a clip event, or a state going on to the next.
		static List<KeyValuePair<float, Action>> clipEnds = new List<KeyValuePair<float, Action>>();
		internal static void QueueClipEnd(float seconds, Action end) { clipEnds.Add(new KeyValuePair<float, Action>(Time.time + seconds, end)); }
		static void RunClipEnds()
		{
			foreach (KeyValuePair<float, Action> e in clipEnds.ToArray())
				if (Time.time >= e.Key && clipEnds.Remove(e)) e.Value();
		}

		// The position the location device reports (until Reset, it has none and is off).
		public static void SetLocation(float latitude, float longitude)
		{
			LocationService.setting = new LocationInfo { lat = latitude, lon = longitude };
		}

		// The texts that the last OnGUI pass drew: its labels, boxes and buttons, in order.
		public static string[] GuiTexts() { return GUI.lastPass; }

		static Queue<string> guiPresses = new Queue<string>();
		// Presses the immediate-mode GUI button drawn with that text in the next OnGUI pass.
		public static void PressGuiButton(string text) { lock (guiPresses) guiPresses.Enqueue(text); }

		// Ends every object and clears time, coroutines, invokes, pending loads, input, PlayerPrefs (without reading its file)
		// and log callbacks; registered scenes stay unless clearScenes.
		public static void Reset(bool clearScenes = false)
		{
			// Objects that OnDestroy makes while everything ends are ended too.
			for (int round = 0; round < 10 && liveObjects.Count > 0; round++)
				foreach (GameObject go in liveObjects.ToArray())
					if (go.transform.parentValue == null) go.DestroyNow();
			liveObjects.Clear();
			coroutines.Clear();
			invokes.Clear();
			clipEnds.Clear();
			destroyQueue.Clear();
			loads.Clear();
			if (clearScenes) { scenes.Clear(); sceneNames.Clear(); Resources.prefabBuilders.Clear(); }
			Time.Reset();
			fixedTime = 0;
			Input.Reset();
			lock (guiPresses) guiPresses.Clear();
			LocationService.setting = null;
			PlayerPrefs.ResetForTests();
			Application.ResetForTests();
			Resources.ResetForTests();
			building = false;
		}

		const float FixedStep = 0.02f;
		static float fixedTime;

		// Runs one frame of deltaSeconds (real seconds; scaled by Time.timeScale for Time.time and Time.deltaTime).
		public static void Frame(float deltaSeconds)
		{
			Time.Advance(deltaSeconds);
			Input.BeginFrame();
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.started && mb.onEnabled && !mb.destroyed && mb.go.activeInHierarchy)
				{
					mb.started = true;
					object r = Invoke(mb, "Start", null);
					if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r, null);
				}
			// FixedUpdate as often as whole fixed steps (0.02 s of game time) have passed.
			for (fixedTime += Time.deltaTime; fixedTime >= FixedStep; fixedTime -= FixedStep)
				foreach (MonoBehaviour mb in Behaviours())
					if (mb.started && mb.onEnabled && !mb.destroyed) Call(mb, "FixedUpdate");
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && mb.onEnabled && !mb.destroyed) Call(mb, "Update");
			RunCoroutines(false);
			RunInvokes();
			RunClipEnds();
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && mb.onEnabled && !mb.destroyed) Call(mb, "LateUpdate");
			// The OnGUI pass, with the button press named since the last one.
			lock (guiPresses) GUI.pressed = guiPresses.Count > 0 ? guiPresses.Dequeue() : null;
			GUI.drawing.Clear();
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && mb.onEnabled && !mb.destroyed) Call(mb, "OnGUI");
			GUI.lastPass = GUI.drawing.ToArray();
			GUI.pressed = null;
			RunCoroutines(true);
			RunDestroys();
			RunLoads();
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> r = new List<MonoBehaviour>();
			foreach (GameObject go in liveObjects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour) r.Add((MonoBehaviour)c);
			return r;
		}

		// ---- activation

		internal static void Activate(GameObject root)
		{
			List<GameObject> all = new List<GameObject>();
			root.Collect(all, false);
			foreach (GameObject go in all)
				foreach (Component c in go.components.ToArray())
					if (c is Behaviour && go.activeInHierarchy) ((Behaviour)c).Activate();
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			if (building) return;
			bool now = go.activeInHierarchy;
			if (!was && now) Activate(go);
			else if (was && !now)
			{
				List<GameObject> all = new List<GameObject>();
				CollectSelfActive(go, all);
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToArray())
						if (c is Behaviour)
						{
							((Behaviour)c).Deactivate();
							if (c is MonoBehaviour) StopAll((MonoBehaviour)c);
						}
			}
		}
		static void CollectSelfActive(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform t in go.transform.children.ToArray())
				if (t.gameObject.activeSelfValue) CollectSelfActive(t.gameObject, into);
		}

		// ---- messages

		// The most-derived method of that name (any access), with 0 or 1 parameter; null when none.
		// Among overloads of one parameter, the one that takes the value is called (a null value, one of a reference type).
		internal static MethodInfo FindMethod(Type type, string name, object arg = null)
		{
			string key = type.AssemblyQualifiedName + ":" + name + ":" + (arg == null ? "" : arg.GetType().FullName);
			MethodInfo m;
			lock (methods)
			{
				if (methods.TryGetValue(key, out m)) return m;
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				{
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition)
						{
							if (m == null || mi.GetParameters().Length == 0 || (m.GetParameters().Length == 1 && !Takes(m, arg) && Takes(mi, arg))) m = mi;
						}
					if (m != null) break;
				}
				methods[key] = m;
				return m;
			}
		}
		static bool Takes(MethodInfo m, object arg)
		{
			Type pt = m.GetParameters()[0].ParameterType;
			return arg == null ? !pt.IsValueType : pt.IsInstanceOfType(arg);
		}

		internal static void Call(Component c, string name) { if (c is MonoBehaviour) Invoke((MonoBehaviour)c, name, null); }

		// Calls the message; exceptions are logged as the engine does. Returns the method's result.
		internal static object Invoke(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, arg);
			if (m == null) return null;
			return InvokeMethod(mb, m, arg);
		}
		static object InvokeMethod(MonoBehaviour mb, MethodInfo m, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				if (arg != null && pt.IsInstanceOfType(arg)) args[0] = arg;
				else if (arg == null) args[0] = pt.IsValueType ? Activator.CreateInstance(pt) : null;
				else
				{
					try { args[0] = Convert.ChangeType(arg, pt); }
					catch (Exception) { Debug.LogError("Failed to call function " + m.Name + " of class " + mb.GetType().Name + ": wrong parameter type"); return null; }
				}
			}
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
			return null;
		}
		internal static bool Send(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, arg);
			if (m == null) return false;
			// A message that returns IEnumerator runs as a coroutine, as in the engine.
			IEnumerator e = InvokeMethod(mb, m, arg) as IEnumerator;
			if (e != null) StartCoroutine(mb, e, null);
			return true;
		}

		// ---- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) { Debug.LogError("Coroutine couldn't be started: the routine is null."); return null; }
			if (owner.go == null || !owner.go.activeInHierarchy || owner.destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + (owner.go != null ? owner.go.name : "") + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.routine = routine;
			c.methodName = methodName;
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e)
			{
				c.done = true;
				Debug.LogException(e);
				return;
			}
			object w = c.routine.Current;
			c.stepFrame = Time.frameCount;
			if (w is WaitForSeconds) c.resumeTime = Time.time + ((WaitForSeconds)w).seconds;
			if (w is IEnumerator) w = StartCoroutine(c.owner, (IEnumerator)w, null);
			c.waitFor = w;
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			object w = c.waitFor;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || c.stepFrame >= Time.frameCount) return false;
			if (w is WaitForSeconds) return Time.time >= c.resumeTime;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is WWW) return ((WWW)w).isDone;
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
				if (Ready(c, endOfFrame)) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == owner && ((routine != null && c.routine == routine) || (methodName != null && c.methodName == methodName)))
					c.done = true;
		}
		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == owner) c.done = true;
		}

		// ---- Invoke

		internal static void AddInvoke(MonoBehaviour owner, string name, float delay)
		{
			InvokeEntry e = new InvokeEntry();
			e.owner = owner;
			e.name = name;
			e.time = Time.time + delay;
			invokes.Add(e);
		}
		internal static void CancelInvokes(MonoBehaviour owner)
		{
			invokes.RemoveAll(e => e.owner == owner);
		}
		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (!invokes.Contains(e) || Time.time < e.time) continue;
				invokes.Remove(e);
				if (e.owner.destroyed) continue;
				if (!Send(e.owner, e.name, null))
					Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
			}
		}

		// ---- destroy

		internal static void QueueDestroy(Object obj, float t)
		{
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> kv in destroyQueue.ToArray())
			{
				if (kv.Value > Time.time) continue;
				destroyQueue.Remove(kv);
				if (!kv.Key.destroyed) kv.Key.DestroyNow();
			}
		}

		// ---- scenes

		internal static AsyncOperation RequestLoad(string name, bool additive, bool async)
		{
			if (!scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			AsyncOperation op = new AsyncOperation();
			op.sceneName = name;
			op.additive = additive;
			op.progressValue = async ? 0f : 0.9f;
			loads.Add(op);
			return op;
		}
		internal static string SceneName(int index) { return index >= 0 && index < sceneNames.Count ? sceneNames[index] : null; }

		// Loads a registered scene now (what a pending load does at the end of a frame).
		public static void LoadSceneNow(string name, bool additive = false)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build)) { Debug.LogError("Level '" + name + "' couldn't be loaded: not registered."); return; }
			if (!additive)
			{
				foreach (GameObject go in liveObjects.ToArray())
					if (!go.destroyed && go.transform.parentValue == null && !go.keepOnLoad) go.DestroyNow();
				Application.loadedLevelValue = sceneNames.IndexOf(name);
			}
			building = true;
			try { build(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { building = false; }
			foreach (GameObject go in liveObjects.ToArray())
				if (!go.destroyed && go.transform.parentValue == null && go.activeInHierarchy) Activate(go);
			if (!additive)
				foreach (MonoBehaviour mb in Behaviours())
					Send(mb, "OnLevelWasLoaded", Application.loadedLevelValue);
		}

		static void RunLoads()
		{
			foreach (AsyncOperation op in loads.ToArray())
			{
				if (op.progressValue < 0.9f) { op.progressValue = 0.9f; continue; }
				if (!op.allowSceneActivation) continue;
				loads.Remove(op);
				LoadSceneNow(op.sceneName, op.additive);
				op.progressValue = 1f;
				op.done = true;
			}
		}
	}
}
