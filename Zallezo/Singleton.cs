using UnityEngine;

/// <summary>
/// A component made on first use: Instance finds the one in the scene, or, when there is none,
/// puts a new one on a GameObject of its own that is kept across scene loads, so its Update runs
/// like any other component's.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
				if (instance == null)
				{
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					instance = go.AddComponent<T>();
				}
			}
			return instance;
		}
	}
}
