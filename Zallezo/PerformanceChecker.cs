using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// Shows the frame rate and the draw calls on screen while its object is active and mode is not
	/// Off. The objects counted for draw calls are gathered when the object is enabled.
	/// </summary>
	public class PerformanceChecker : MonoBehaviour
	{
		public enum Mode
		{
			Off,
			Detailed
		}

		public Mode mode = Mode.Detailed;

		private FPSCounter counter = new FPSCounter();
		private DrawCalls dc = new DrawCalls();
		private int drawcalls;

		void OnEnable()
		{
			dc.Init();
		}

		void Update()
		{
			if (mode == Mode.Off)
				return;
			counter.Update();
			drawcalls = dc.GetDrawCalls();
		}

		void OnGUI()
		{
			if (mode == Mode.Off)
				return;
			GUI.color = counter.color;
			GUILayout.Label("FPS: " + counter.text);
			GUILayout.Label("DrawCalls: " + drawcalls);
		}
	}
}
