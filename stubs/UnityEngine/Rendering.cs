// Stands in for the engine's rendering side (Renderer and kin, MeshFilter, TextMesh, Camera, Light, Screen, QualitySettings,
// SystemInfo, LayerMask): values are kept, nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] mats = new Material[] { new Material() };
		public bool enabled { get; set; } = true;
		/// <summary>
		/// This is true whenever the renderer is enabled and active here; the engine's isVisible is
		/// true only while some camera actually renders the object.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		/// <summary>
		/// This is a zero-size box at the position, where the engine gives the world-space box
		/// around the rendered mesh.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		// Reading material gives the renderer its own copy, as in the engine.
		public Material material
		{
			get
			{
				if (mats.Length == 0) return null;
				if (!instanced) { mats[0] = new Material(mats[0]); instanced = true; }
				return mats[0];
			}
			set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; instanced = true; }
		}
		bool instanced;
		public Material sharedMaterial
		{
			get { return mats.Length > 0 ? mats[0] : null; }
			set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
		}
		/// <summary>
		/// The getter hands back a copy of the array holding the shared materials themselves; the
		/// engine's materials getter gives the renderer its own instances of each.
		/// </summary>
		public Material[] materials { get { return (Material[])mats.Clone(); } set { mats = value != null ? (Material[])value.Clone() : new Material[0]; } }
		public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = value != null ? (Material[])value.Clone() : new Material[0]; } }
		public bool castShadows { get; set; }
	}
	public class MeshRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }
	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[2];
		public void SetPosition(int index, Vector3 position)
		{
			if (index >= points.Length) Array.Resize(ref points, index + 1);
			points[index] = position;
		}
	}

	public class MeshFilter : Component
	{
		Mesh m;
		public Mesh mesh { get { if (m == null) m = new Mesh(); return m; } set { m = value; } }
	}

	public class TextMesh : Component
	{
		public Color color { get; set; } = Color.white;
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				// When no enabled camera carries the MainCamera tag, this falls back to the first
				// enabled camera found, whereas the engine returns null.
				Camera first = null;
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
				{
					if (!c.enabled) continue;
					if (c.gameObject.tag == "MainCamera") return c;
					if (first == null) first = c;
				}
				return first;
			}
		}
		// Set only while a camera renders, which never happens here.
		public static Camera current { get { return null; } }

		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		internal bool orthographic { get; set; }
		internal float orthographicSize { get; set; } = 5f;
		internal float fieldOfView { get; set; } = 60f;
		internal float nearClipPlane { get; set; } = 0.3f;
		internal float farClipPlane { get; set; } = 1000f;
		internal Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		float aspect { get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; } }
		int pixelWidth { get { return Mathf.RoundToInt(Screen.width * rect.width); } }
		int pixelHeight { get { return Mathf.RoundToInt(Screen.height * rect.height); } }

		// Viewport (0..1, z = distance along the view) to world and back, orthographic or perspective.
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * v.z;
			float w = h * aspect;
			Vector3 local = new Vector3((v.x * 2f - 1f) * w, (v.y * 2f - 1f) * h, v.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * local.z;
			float w = h * aspect;
			if (h == 0f || w == 0f) return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3((local.x / w + 1f) * 0.5f, (local.y / h + 1f) * 0.5f, local.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
		Vector3 ScreenToViewportPoint(Vector3 s)
		{
			return new Vector3(pixelWidth > 0 ? s.x / pixelWidth : 0f, pixelHeight > 0 ? s.y / pixelHeight : 0f, s.z);
		}
		Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z); }
		public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewportPoint(s)); }
		Ray ViewportPointToRay(Vector3 v)
		{
			Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			Vector3 far = ViewportToWorldPoint(new Vector3(v.x, v.y, farClipPlane));
			return new Ray(near, far - near);
		}
	}

	public enum LightShadows { None = 0, Hard = 1, Soft = 2 }

	public class Light : Behaviour
	{
		public float intensity { get; set; } = 1f;
		public LightShadows shadows { get; set; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1334;
		public static int height { get; private set; } = 750;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; }
		public static void SetResolution(int w, int h, bool full, int preferredRefreshRate) { SetResolution(w, h, full); }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class QualitySettings
	{
		static int level = 3;
		static string[] names { get { return new string[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = Mathf.Clamp(index, 0, names.Length - 1); }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "StandIn " + Environment.OSVersion.Platform; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
	}

	public struct LayerMask
	{
		static Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };
		static int nextLayer = 8;
		// A fixed table for the built-in layers; other names get the next free layer on first ask.
		public static int NameToLayer(string layerName)
		{
			lock (layers)
			{
				int l;
				if (layers.TryGetValue(layerName, out l)) return l;
				// The engine answers -1 for any name not set up as a layer; this stub does so only
				// once layers past 31 are used up.
				if (nextLayer > 31) return -1;
				layers[layerName] = nextLayer;
				return nextLayer++;
			}
		}
	}
}
