/*
 * A window that fades in when its data is loaded and, on the black list button, switches the
 * shared window manager to that window.
 */
using UnityEngine;
using Zallezo.ProtocolService;

namespace Zallezo{
	public class OtherWindow : WindowItem {
		
		
		public override void Awake()
		{
			base.Awake();
		}
		
		public override void LoadData()
		{
			TransitionIn();
		}

		#region Buttons

		public void OnBlackLickClick()
		{
			_windowManager.ChangeWindow(WindowPattern.BlackList);
		}
		
		public void OnSettingClick()
		{
		}

		#endregion

			
		
	}
}
