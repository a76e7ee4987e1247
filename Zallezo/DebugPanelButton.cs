using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// The button that shows the debug panel (DebugPerformancePanel, which starts hidden). Typing
	/// "dbg" as the login id opens it too (OpenDebugPanel).
	/// </summary>
	public class DebugPanelButton : MonoBehaviour
	{
		public GameObject debugPanel;

		private static DebugPanelButton _instance;

		void Awake()
		{
			_instance = this;
		}

		void OnClick()
		{
			OpenDebugPanel();
		}

		public static void OpenDebugPanel()
		{
			if (_instance == null || _instance.debugPanel == null)
			{
				return;
			}
			// As the panel's own toggle does, the input mask keeps touches off the screen behind it.
			_instance.debugPanel.SetActive(true);
			InputMask.enabled = true;
		}
	}
}
