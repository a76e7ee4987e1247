// Stand-in for NGUI's UIWrapContent: keeps the item size its children are spaced by.
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
	public int itemSize = 100;
}
