// Stands in for the engine's UnityEngine.Object: names, ids, destroy, find and instantiate (a deep copy of a hierarchy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId = 0;
		int id = --nextId;
		string objName = "";
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }
		public int GetInstanceID() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return id; }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (ReferenceEquals(a, b)) return true;
			if (ReferenceEquals(a, null)) return !Alive(b);
			if (ReferenceEquals(b, null)) return !Alive(a);
			return false;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!Alive(obj)) return;
			StandIn.QueueDestroy(obj, t);
		}
		public static void DestroyImmediate(Object obj)
		{
			if (!Alive(obj)) return;
			obj.DestroyNow();
		}
		internal virtual void DestroyNow() { destroyed = true; }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null && obj is Component) go = ((Component)obj).gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			Object[] all = FindObjectsOfType(typeof(T));
			T[] r = new T[all.Length];
			for (int i = 0; i < all.Length; i++) r[i] = (T)all[i];
			return r;
		}
		// An array of that type, as the engine gives.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> r = new List<Object>();
			foreach (GameObject go in StandIn.liveObjects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) { r.Add(go); continue; }
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !c.destroyed) r.Add(c);
			}
			Object[] typed = (Object[])Array.CreateInstance(type, r.Count);
			r.CopyTo(typed);
			return typed;
		}

		public static Object Instantiate(Object original) { return Copy(original); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		/// <summary>
		/// This is a plain member-by-member copy, so a list or serializable object held by the
		/// original is shared with the clone, whereas the engine's Instantiate of an asset gives
		/// the clone its own copies of such serialized data.
		/// </summary>
		protected virtual Object CloneAsset() { Object o = (Object)MemberwiseClone(); o.id = --nextId; return o; }

		static Object Copy(Object original)
		{
			if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			Component comp = original as Component;
			if (comp != null) src = comp.gameObject;
			if (src == null) { Object o = original.CloneAsset(); o.name = original.name + "(Clone)"; return o; }

			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(src, map);
			copy.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component) CopyFields((Component)kv.Key, (Component)kv.Value, map);
			copy.MakeLive();
			if (comp != null) return map[comp];
			return copy;
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, true);
			map[src] = go;
			go.activeSelfValue = src.activeSelfValue;
			go.layer = src.layer;
			go.tag = src.tag;
			Transform st = src.transform, t = go.transform;
			map[st] = t;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.gameObject = go;
				go.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in st.children)
			{
				if (child.destroyed) continue;
				GameObject cc = CopyTree(child.gameObject, map);
				cc.transform.parentValue = t;
				t.children.Add(cc.transform);
			}
			return go;
		}

		// Copies the fields the engine would serialize (here: every instance field below the engine's own base classes).
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Transform) return;
			if (src is Behaviour) ((Behaviour)dst).enabledValue = ((Behaviour)src).enabledValue;
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Copied(f.FieldType)) f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
		}

		// Values the engine's copy carries over; other references (delegates, dictionaries, plain objects) are not
		// serialized, so the copy keeps the ones its own constructor made instead of sharing the original's.
		static bool Copied(Type t)
		{
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray
				|| (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) || IsSerializableClass(t);
		}

		internal static bool IsSerializableClass(Type t)
		{
			return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
				&& !typeof(Delegate).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			Object uo = v as Object;
			if (!ReferenceEquals(uo, null))
			{
				Object m;
				return map.TryGetValue(uo, out m) ? m : uo;
			}
			if (depth > 8) return v;
			Type t = v.GetType();
			if (t.IsArray)
			{
				Array a = (Array)v;
				// Arrays of two or more dimensions are copied shallowly here; the engine does not
				// serialize them at all, so its clone would keep what its own constructor set.
				if (a.Rank != 1) return a.Clone();
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)v, nl = (IList)Activator.CreateInstance(t);
				foreach (object e in l) nl.Add(CopyValue(e, map, depth + 1));
				return nl;
			}
			if (IsSerializableClass(t))
			{
				object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
					foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1));
				return n;
			}
			return v;
		}
	}
}
