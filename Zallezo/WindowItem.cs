using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// One window that a WindowManager switches to. Turning the window on loads its data, and the
	/// window shows itself (TransitionIn) once the data is there.
	/// </summary>
	public class WindowItem : MonoBehaviour
	{
		protected WindowManager _windowManager;

		public virtual void Awake()
		{
			_windowManager = WindowManager.GetInstance();
		}

		protected virtual void OnEnable()
		{
			LoadData();
		}

		/// <summary>
		/// Fetches what the window shows; a window without data shows itself straight away.
		/// </summary>
		public virtual void LoadData()
		{
			TransitionIn();
		}

		public void TransitionIn()
		{
			UIRect rect = GetComponent<UIRect>();
			if (rect != null && MonoBehaviourSingleton<UITweenManager>.Instance != null)
			{
				MonoBehaviourSingleton<UITweenManager>.Instance.RectTweenIn(rect);
			}
		}
	}
}
