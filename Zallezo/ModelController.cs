using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// Sits on a permanent's model; normalModel is the object that carries its mesh renderer.
	/// </summary>
	public class ModelController : MonoBehaviour
	{
		public GameObject normalModel;

		/// <summary>
		/// The crumbled statue leaves no model behind; the owner destroys this object later.
		/// </summary>
		public void CrumbleModel()
		{
			if (normalModel != null)
			{
				normalModel.SetActive(false);
			}
		}
	}
}
