// Stands in for the engine's Resources, AssetBundle, ResourceRequest and the asset types (Texture, Texture2D, Material,
// Shader, TextAsset, Mesh, ScriptableObject): missing art comes back as a blank object; a prefab as a blank placeholder;
// a bundle's asset as the blank of the kind its placeholder file names.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class ScriptableObject : Object { }

	public class TextAsset : Object
	{
		readonly string content = "";
		public TextAsset() { }
		public TextAsset(string text) { content = text; }
		public string text { get { return content; } }
	}

	public class Shader : Object
	{
		public static void WarmupAllShaders() { }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; } = 2;
		public virtual int height { get; set; } = 2;
	}

	public class Texture2D : Texture
	{
		internal Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		// Reads the size from a PNG or JPEG header; the pixels are not kept.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24) return false;
			if (data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
			{
				width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
				return true;
			}
			if (data[0] == 0xFF && data[1] == 0xD8)
			{
				for (int i = 2; i + 9 < data.Length; )
				{
					if (data[i] != 0xFF) { i++; continue; }
					byte m = data[i + 1];
					int len = (data[i + 2] << 8) | data[i + 3];
					if (m >= 0xC0 && m <= 0xC3)
					{
						height = (data[i + 5] << 8) | data[i + 6];
						width = (data[i + 7] << 8) | data[i + 8];
						return true;
					}
					i += 2 + len;
				}
			}
			return false;
		}
	}

	public class Material : Object
	{
		Dictionary<string, object> props = new Dictionary<string, object>();
		internal Material(Material source)
		{
			props = new Dictionary<string, object>(source.props);
			name = source.name;
		}
		internal Material() { }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public bool HasProperty(string name) { return props.ContainsKey(name) || name == "_Color" || name == "_MainTex"; }
		public Color GetColor(string name) { object v; return props.TryGetValue(name, out v) && v is Color ? (Color)v : (name == "_Color" ? Color.white : new Color(0f, 0f, 0f, 0f)); }
		public void SetColor(string name, Color c) { props[name] = c; }
		public float GetFloat(string name) { object v; return props.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
		public void SetFloat(string name, float f) { props[name] = f; }
		public Texture GetTexture(string name) { object v; return props.TryGetValue(name, out v) ? v as Texture : null; }
		void SetTexture(string name, Texture t) { props[name] = t; }
		protected override Object CloneAsset() { Material m = new Material(this); return m; }
	}

	public class Mesh : Object
	{
		public Bounds bounds { get; set; }
	}

	public class ResourceRequest : AsyncOperation
	{
		internal Object loaded;
		public Object asset { get { return loaded; } }
	}

	// A bundle's content is packed by the engine's build, which the stand-in cannot read. A placeholder bundle file says
	// in one line what its asset is: its type (Texture2D, Material, AudioClip, TextAsset), or GameObject followed by the
	// components of the model ("GameObject MeshRenderer"). The asset comes back blank of that type, named as asked; a
	// GameObject as a placeholder prefab carrying those components. A bundle that names no type gives what Resources does.
	public class AssetBundle : Object
	{
		readonly string[] holds;
		GameObject model;
		internal AssetBundle(byte[] data) { holds = System.Text.Encoding.UTF8.GetString(data).Split((char[])null, StringSplitOptions.RemoveEmptyEntries); }
		public Object Load(string name)
		{
			Type type = holds.Length > 0 ? typeof(Object).Assembly.GetType("UnityEngine." + holds[0]) : null;
			if (type == null || !typeof(Object).IsAssignableFrom(type)) return Resources.Load(name);
			if (type != typeof(GameObject)) return Resources.Load(name, type);
			if (model == null)
			{
				model = Resources.Placeholder(name);
				for (int i = 1; i < holds.Length; i++)
				{
					Type part = typeof(Object).Assembly.GetType("UnityEngine." + holds[i]) ?? Resources.BehaviourType(holds[i]);
					if (model.GetComponent(part) == null) model.AddComponent(part);
				}
			}
			return model;
		}
		public Object Load(string name, Type type) { return Resources.Load(name, type); }
		public Object[] LoadAll() { return new Object[0]; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public static class Resources
	{
		static Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static Dictionary<string, Type> behaviourTypes = new Dictionary<string, Type>();
		internal static Dictionary<string, Action<GameObject>> prefabBuilders = new Dictionary<string, Action<GameObject>>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			bool prefab = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
			string key = (prefab ? "prefab" : type.FullName) + ":" + path;
			Object o;
			if (!cache.TryGetValue(key, out o) || o == null)
			{
				string last = path.Substring(path.LastIndexOf('/') + 1);
				Action<GameObject> build;
				if (prefab)
				{
					o = Placeholder(last);
					if (prefabBuilders.TryGetValue(path, out build)) build((GameObject)o);
				}
				else if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
				else { o = (Object)Activator.CreateInstance(type, true); o.name = last; }
				cache[key] = o;
			}
			if (typeof(Component).IsAssignableFrom(type)) return ((GameObject)o).GetComponent(type);
			return o;
		}
		public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
		static ResourceRequest LoadAsync(string path, Type type)
		{
			ResourceRequest r = new ResourceRequest();
			r.loaded = Load(path, type);
			r.progressValue = 1f;
			r.done = true;
			return r;
		}
		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (KeyValuePair<string, Object> kv in new List<KeyValuePair<string, Object>>(cache))
				if (ReferenceEquals(kv.Value, assetToUnload)) cache.Remove(kv.Key);
		}
		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.progressValue = 1f;
			op.done = true;
			return op;
		}
		internal static void ResetForTests() { cache.Clear(); }

		// A prefab asset named after the path's last segment, carrying the behaviour of that class name when one exists,
		// its null serialized Component/GameObject fields (also those of [Serializable] classes in its fields) filled by
		// children named after the fields (null strings, arrays and lists empty, as the engine's serializer leaves them). One
		// level only.
		internal static GameObject Placeholder(string name)
		{
			GameObject go = new GameObject(name, true);
			Type t = BehaviourType(name);
			if (t == null) return go;
			Component c = go.AddComponent(t);
			Fill(c, typeof(MonoBehaviour), go, true);
			return go;
		}

		internal static void FillFields(Component c) { Fill(c, typeof(MonoBehaviour), c.gameObject, true); }

		static void Fill(object target, Type stopAt, GameObject root, bool descend)
		{
			for (Type t = target.GetType(); t != null && t != stopAt && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || f.IsDefined(typeof(System.NonSerializedAttribute), false) || f.IsInitOnly) continue;
					Type ft = f.FieldType;
					object v = f.GetValue(target);
					if (ft == typeof(GameObject) || (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract))
					{
						if (v is Object && (Object)v) continue;
						if (ft != typeof(GameObject) && ft != typeof(Transform) && ft.ContainsGenericParameters) continue;
						GameObject child = new GameObject(f.Name, true);
						child.transform.SetParent(root.transform, false);
						if (ft == typeof(GameObject)) f.SetValue(target, child);
						else if (ft == typeof(Transform)) f.SetValue(target, child.transform);
						else f.SetValue(target, child.AddComponent(ft));
					}
					else if (v == null && (ft == typeof(string) || ft.IsArray || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))))
					{
						// The engine's serializer gives a serialized string, array or list an empty value, never null.
						f.SetValue(target, ft == typeof(string) ? "" : ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0) : Activator.CreateInstance(ft));
					}
					else if (descend && Object.IsSerializableClass(ft) && !ft.IsAbstract && !ft.ContainsGenericParameters)
					{
						if (v == null)
						{
							ConstructorInfo ctor = ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
							v = ctor != null ? ctor.Invoke(null) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(ft);
							f.SetValue(target, v);
						}
						Fill(v, typeof(object), root, false);
					}
				}
		}

		internal static Type BehaviourType(string name)
		{
			Type found;
			lock (behaviourTypes)
			{
				if (behaviourTypes.TryGetValue(name, out found)) return found;
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (a.IsDynamic) continue;
					Type[] types;
					try { types = a.GetTypes(); }
					catch (ReflectionTypeLoadException e) { types = e.Types; }
					foreach (Type t in types)
						if (t != null && t.Name == name && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition)
						{
							found = t;
							break;
						}
					if (found != null) break;
				}
				if (found != null) behaviourTypes[name] = found;
				return found;
			}
		}
	}
}
