using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// The mirror of the battle box: a camera renders the reflected stage onto the mirror surface
	/// while the mirror is on.
	/// </summary>
	public class AnotherWorldMirrorLite : MonoBehaviour
	{
		public Camera mirrorCamera;
		public GameObject mirrorSurface;

		public void SetMirrorActive(bool isActive)
		{
			if (mirrorCamera != null)
			{
				mirrorCamera.enabled = isActive;
			}
			if (mirrorSurface != null)
			{
				mirrorSurface.SetActive(isActive);
			}
		}
	}
}
