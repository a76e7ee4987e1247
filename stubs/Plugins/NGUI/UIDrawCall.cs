// Stand-in for NGUI's UIDrawCall: nothing is drawn, so a panel has no draw calls.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public static int Count(UIPanel panel)
	{
		return 0;
	}
}
