/*
 * Singleton that shows and hides a blocking overlay. Setting disable to true finds the UI, either
 * the stored one or by searching for a "UI Root" object, adds disabledPrefab under the root and
 * opens its CommonDisabled. Setting it to false closes that window.
 */
using UnityEngine;

namespace Zallezo
{
public class UIManager : MonoBehaviourSingleton<UIManager>
{
    public GameObject disabledPrefab;
    
	private UIElements _ui = null;
    private bool _disable = false;
    private GameObject _disabledInstance = null;
    
	public bool disable
    {
        set
        {
            // Setting the same value again does nothing, so a second true adds no second overlay.
            if (_disable == value)
            {
                return;
            }
            _disable = value;
            if (_disable)
            {
                // The found UI is stored, so later lookups reuse it.
                _ui = GetUI();
                if (_ui == null)
                {
                    Debug.LogError("UIRoot not found");
                }
                else
                {
                    _disabledInstance = NGUITools.AddChild(_ui.uiroot.gameObject, disabledPrefab);
                    _disabledInstance.GetComponentInChildren<CommonDisabled>().OnOpen();
                }
            }
            else
            {
                if (_disabledInstance != null && _disabledInstance.GetComponentInChildren<CommonDisabled>() != null)
                {
                    _disabledInstance.GetComponentInChildren<CommonDisabled>().CloseWindow();
                }
                
            }
        }
        get
        {
            return _disable;
        }
    }

    public UIElements ui
    {
        get
        {
            return _ui;
        }
    }

	public void InitUIView(UIElements ui)
	{
		_ui = ui;
	}

    protected UIElements GetUI()
    {
		// Equals(null) also catches a UIRoot whose Unity object has been destroyed.
		if (_ui != null && _ui.uiroot != null && !_ui.uiroot.Equals(null))
		{
			return _ui;
		}
        var uiRootObj = GameObject.Find("UI Root");
        if (uiRootObj == null)
        {
            return null;
        }
        // The fallback fills in only the root and its first child camera; worldCamera stays null.
        return new UIElements()
        {
            uiroot = uiRootObj.GetComponent<UIRoot>(),
            uiCamera = uiRootObj.GetComponentInChildren<Camera>()
        };
    }
}
}
