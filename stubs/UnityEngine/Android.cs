// Stands in for the engine's Java bridge (AndroidJavaObject, AndroidJavaClass): there is no Android here, so every
// call does nothing and every read gives the type's default (a Java object asked for is a blank one, so chained calls
// reach the same defaults).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return Blank<T>(); }
		public T CallStatic<T>(string methodName, params object[] args) { return Blank<T>(); }
		public T Get<T>(string fieldName)
		{
			// The package's versionName is the player's own version.
			if (fieldName == "versionName" && typeof(T) == typeof(string)) return (T)(object)StandIn.bundleVersion;
			return Blank<T>();
		}
		public T GetStatic<T>(string fieldName) { return Blank<T>(); }
		public void Dispose() { }

		static T Blank<T>()
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("");
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
