using UnityEngine;
using Zallezo;

/// <summary>
/// UIに表示されるウィンドウの基底クラス
/// </summary>
public class UIWindowBase : MonoBehaviour, IUIWindow
{
	public delegate void OnCloseHandler(int id);
	/// <summary>
	/// Static, so every window's close goes through the same listeners, which receive only the
	/// window id.
	/// </summary>
	public static event OnCloseHandler onClose;


    public int winId;



	/// <summary>
	/// 開く時に呼ばれる
	/// </summary>
	public virtual void OnOpen()
	{

	}

	/// <summary>
	/// ウィンドウの終了を通知
	/// </summary>
	public virtual void CloseWindow()
	{
		if (onClose != null)
			onClose(winId);
	}
}
