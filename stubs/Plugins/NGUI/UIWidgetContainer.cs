// Stand-in for NGUI's UIWidgetContainer: the common base of buttons, toggles, grids and bars.
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
