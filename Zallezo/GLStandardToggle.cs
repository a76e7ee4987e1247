/*
 * Two-level toggle whose flag decides which of two label and sprite sets is shown; Awake applies
 * the serialized starting value.
 */
using UnityEngine;

namespace Zallezo
{
	public class GLStandardToggle : MonoBehaviour
	{
		/// <summary>
		/// Serialized so the starting state can be set in the inspector.
		/// </summary>
		[UnityEngine.SerializeField]
		private bool _isToggleOn;
		
		[System.Serializable]
		public class Widgets
		{
			public UILabel lowLabel_OFF;
			public UILabel lowLabel_ON;
			public UISprite lowSprite_ON;
			public UILabel highLabel_OFF;
			public UILabel highLabel_ON;
			public UISprite highSprite_ON;
		}
		
		public Widgets wgt;
		
		public bool isToggleOn
		{
			get { return _isToggleOn; }
			private set { _isToggleOn = value; }
		}
		
		void Awake()
		{
			Toggle(isToggleOn);
		}
		
		/// <summary>
		/// フラグを反転
		/// </summary>
		/// <returns></returns>
		public bool Toggle()
		{
			// Returns the new state, so a toggle that was off returns true.
			return Toggle(!isToggleOn);
		}
		
		/// <summary>
		/// フラグをセット
		/// </summary>
		/// <param name="b"></param>
		/// <returns></returns>
		public bool Toggle(bool b)
		{
			// When on, the low OFF label and the high ON label and sprite show; when off, the low
			// ON label and sprite and the high OFF label show.
			isToggleOn = b;
			
			//Low Level;
			wgt.lowLabel_OFF.gameObject.SetActive(b);
			wgt.lowLabel_ON.gameObject.SetActive(!b);
			wgt.lowSprite_ON.gameObject.SetActive(!b);
			//High Level;
			wgt.highLabel_OFF.gameObject.SetActive(!b);
			wgt.highLabel_ON.gameObject.SetActive(b);
			wgt.highSprite_ON.gameObject.SetActive(b);
			
			return isToggleOn;
		}
	}
}
