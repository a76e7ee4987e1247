/*
 * Serializable bundle of the cameras and NGUI root that UIManager stores.
 */
namespace Zallezo{
using UnityEngine;

[System.Serializable]
public class UIElements
{
    public Camera uiCamera = null;
    public Camera worldCamera = null;
    public UIRoot uiroot = null;
};
}
