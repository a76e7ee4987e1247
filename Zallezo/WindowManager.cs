using UnityEngine;
using System;
using System.Collections.Generic;

namespace Zallezo
{
	/// <summary>
	/// Switches the windows of a scene, one shown at a time: ChangeWindow turns the window of a
	/// pattern on and the current one off, RemoveCurrentWindow goes back to the one shown before.
	/// </summary>
	public class WindowManager : MonoBehaviour
	{
		[Serializable]
		public class WindowInfo
		{
			public WindowPattern pattern;
			public WindowItem window;
		}

		public List<WindowInfo> windows = new List<WindowInfo>();

		private static WindowManager _instance;
		private WindowItem _currentWindow;
		private Stack<WindowItem> _previousWindows = new Stack<WindowItem>();

		public static WindowManager GetInstance()
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<WindowManager>();
			}
			return _instance;
		}

		void Awake()
		{
			_instance = this;
		}

		public void ChangeWindow(WindowPattern pattern)
		{
			WindowInfo info = windows.Find(a => a.pattern == pattern);
			if (info == null)
			{
				return;
			}
			if (_currentWindow != null)
			{
				_currentWindow.gameObject.SetActive(false);
				_previousWindows.Push(_currentWindow);
			}
			_currentWindow = info.window;
			_currentWindow.gameObject.SetActive(true);
		}

		public void RemoveCurrentWindow()
		{
			if (_currentWindow == null)
			{
				return;
			}
			_currentWindow.gameObject.SetActive(false);
			_currentWindow = (_previousWindows.Count > 0) ? _previousWindows.Pop() : null;
			if (_currentWindow != null)
			{
				_currentWindow.gameObject.SetActive(true);
			}
		}
	}
}
