using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// Debug overlay that lists the cards on screen with their mid while trackStatVisible is set.
	/// </summary>
	public class TrackingStatusArea : MonoBehaviour
	{
		public bool trackStatVisible;

		public void ToggleCardsMid()
		{
			trackStatVisible = !trackStatVisible;
		}

		void OnGUI()
		{
			if (!trackStatVisible)
				return;
			foreach (DrawnCard dc in FindObjectsOfType(typeof(DrawnCard)))
			{
				GUILayout.Label(dc.name + " mid:" + dc.mid);
			}
		}
	}
}
