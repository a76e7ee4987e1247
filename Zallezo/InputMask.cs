/*
 * Singleton whose static enabled property shows or hides its UIPanel through alpha: true sets
 * alpha 1, false sets 0, and it reads as enabled whenever alpha is above zero.
 */
using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// アプリケーションの当たり判定用UIPanelを常時表示させる
	/// 各Sceneの最前面に配置すること
	/// </summary>
	public class InputMask : MonoBehaviourSingleton<InputMask>
	{
		UIPanel _panel;
		private UIPanel panel
		{
			get 
			{ 
				if (_panel == null) _panel = gameObject.GetComponent<UIPanel>();return _panel;
			}
		}
		
		/// <summary>
		/// _panelの有効・無効(alpha)を判定するプロパティ
		/// </summary>
		bool _enabled
		{
			get { return panel.alpha > 0; }
			set { panel.alpha = value?1:0; }
		}
		
		/// <summary>
		/// _enabledのpublicメソッド
		/// </summary>
		public static bool enabled
		{
			// Goes through Instance, so it needs an InputMask present in the scene.
			get { return Instance._enabled; }
			set { Instance._enabled = value; }
		}
	}
}
