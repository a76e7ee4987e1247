// Stand-in for the social plug-in's SA_Singleton<T>: one component of type T, on a GameObject
// made (and kept across scene loads) the first time `instance` is read.
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (T)Object.FindObjectOfType(typeof(T));
				if (_instance == null)
				{
					GameObject go = new GameObject(typeof(T).Name);
					Object.DontDestroyOnLoad(go);
					_instance = go.AddComponent<T>();
				}
			}
			return _instance;
		}
	}

	public static bool HasInstance
	{
		get { return _instance != null; }
	}
}
