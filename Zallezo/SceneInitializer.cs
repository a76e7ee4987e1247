using UnityEngine;

namespace Zallezo {
	/// <summary>
	/// Only holds Inspector references; it has no behaviour of its own.
	/// </summary>
	public class SceneInitializer : MonoBehaviour
	{
		public UIElements ui;
		public GameObject[] additionalWindows;
		void Start ()
		{
		}

		// Update is called once per frame
		void Update ()
		{
		
		}
	}
}
