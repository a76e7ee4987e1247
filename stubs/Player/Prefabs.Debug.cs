// The start (stand-in for the engine's player): the debug tools: the hidden server panel that the login screen's prefab
// holds (LoginDebugPanel, shown by the keys d, b, g), Main's debug panel with its button (the login id "dbg" opens it
// too), the core's F8 console, and the alert, button and effect prefabs of the test scenes.
using UnityEngine;
using Zallezo;

namespace StandInPlayer
{
	public static partial class Scenes
	{
		static void RegisterDebug()
		{
			// The alert the test consoles open: its message sits in a label inside a scroll view; its closing clip ends in the
			// state its window waits for.
			StandIn.RegisterPrefab("CommonAlert", go => {
				go.AddComponent<UISprite>();
				StandIn.AddStateExit(go.AddComponent<Animator>(), "window_close", 0.3f, "window_finish");
				StandIn.PrefabChild(go, "scroll/message", typeof(UILabel)).transform.parent.gameObject.AddComponent<UIScrollView>();
			});
			// The core's log console is saved off: a debug build shows it at the start, F8 shows and hides it.
			StandIn.RegisterPrefab("ApplicationCore", go => go.GetComponent<ApplicationCore>().guiconsole.SetActive(false));
			// The appearance effects of the shipped effect table (m_direct_vfx), which the effect test scenes play.
			for (int id = 16; id <= 29; id++) {
				StandIn.RegisterPrefab("VFXs/appearance/fx_appearance_" + id, go => go.AddComponent<VFXController>().duration = 0.5f);
			}
			// The standard button of the test scenes' lists.
			StandIn.RegisterPrefab("GLStandardButton", go => go.AddComponent<UISprite>());
		}

		/// <summary>Gives the login screen its server panel, which stays active but hidden (alpha 0) so that it hears its
		/// keys; returns the screen.</summary>
		static GameObject LoginDebug(GameObject login)
		{
			GameObject server = StandIn.PrefabChild(login, "LoginDebugPanel", typeof(UIPanel), typeof(LoginDebugPanel));
			server.GetComponent<UIPanel>().alpha = 0f;
			StandIn.FillFields(server.GetComponent<LoginDebugPanel>());
			return login;
		}

		/// <summary>Main's debug panel (the immediate-mode DebugPerformancePanel, which hides itself when it wakes; it works
		/// the camera's bloom; its performance overlay starts off) and the button that opens it, as the login id "dbg" does.</summary>
		static void DebugPanel(GameObject main)
		{
			DebugPerformancePanel panel = StandIn.PrefabChild(main, "DebugPerformancePanel", typeof(DebugPerformancePanel)).GetComponent<DebugPerformancePanel>();
			panel.wgt = new DebugPerformancePanel.Wgt { bloom = main.GetComponentInChildren<CameraManager>().bloom };
			StandIn.FillFields(panel);
			panel.wgt.pfChecker.gameObject.SetActive(false);
			StandIn.PrefabChild(main, "DebugPanelButton", typeof(DebugPanelButton)).GetComponent<DebugPanelButton>().debugPanel = panel.gameObject;
		}
	}
}
