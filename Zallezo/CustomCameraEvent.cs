using UnityEngine;

/// <summary>
/// All its methods are empty; it has no effect at runtime.
/// </summary>
public class CustomCameraEvent : MonoBehaviour
{
		public CustomCameraEvent ()
		{
		}

		// Use this for initialization
		void Start ()
		{

		}
	
		// Update is called once per frame
		void Update ()
		{
		}

		private void UpdateMouseInput ()
		{
			
		}
}
