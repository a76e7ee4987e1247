// Stands in for the engine's PlayerPrefs: kept in memory, saved to one file under persistentDataPath on Save and at exit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static bool dirty;
		static bool hooked;
		/// <summary>
		/// The lock lets any thread use the prefs here; Unity allows PlayerPrefs calls from the
		/// main thread only.
		/// </summary>
		static readonly object gate = new object();

		// The file the prefs are kept in.
		internal static string FilePath { get { return Path.Combine(StandIn.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					Load();
				}
				if (!hooked) { hooked = true; AppDomain.CurrentDomain.ProcessExit += (s, e) => { if (dirty) Save(); }; }
				return values;
			}
		}

		static void Load()
		{
			try
			{
				if (!File.Exists(FilePath)) return;
				Dictionary<string, string[]> d = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath));
				foreach (KeyValuePair<string, string[]> kv in d)
				{
					string t = kv.Value[0], v = kv.Value[1];
					if (t == "int") values[kv.Key] = int.Parse(v, CultureInfo.InvariantCulture);
					else if (t == "float") values[kv.Key] = float.Parse(v, CultureInfo.InvariantCulture);
					else values[kv.Key] = v;
				}
			}
			catch (Exception e) { Console.Out.WriteLine("PlayerPrefs: could not read " + FilePath + ": " + e.Message); }
		}

		public static void Save()
		{
			lock (gate)
			{
				Dictionary<string, string[]> d = new Dictionary<string, string[]>();
				foreach (KeyValuePair<string, object> kv in Values)
				{
					string t = kv.Value is int ? "int" : (kv.Value is float ? "float" : "string");
					d[kv.Key] = new string[] { t, Convert.ToString(kv.Value, CultureInfo.InvariantCulture) };
				}
				File.WriteAllText(FilePath, JsonSerializer.Serialize(d));
				dirty = false;
			}
		}

		// Empties the prefs without reading the file (StandIn.Reset).
		internal static void ResetForTests()
		{
			lock (gate) { values = new Dictionary<string, object>(); dirty = false; }
		}
		// Forgets what is in memory, so the next use reads the file again.
		internal static void Reload() { lock (gate) { values = null; dirty = false; } }

		static void Set(string key, object v) { lock (gate) { Values[key] = v; dirty = true; } }
		static object Get(string key) { lock (gate) { object v; return Values.TryGetValue(key, out v) ? v : null; } }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v = Get(key); return v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v = Get(key); return v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { object v = Get(key); return v is string ? (string)v : ""; }
		public static bool HasKey(string key) { return Get(key) != null; }
		public static void DeleteKey(string key) { lock (gate) { Values.Remove(key); dirty = true; } }
		public static void DeleteAll() { lock (gate) { Values.Clear(); dirty = true; } }
	}
}
