// Stand-in for NGUI's UIDragScrollView: lets drags on its object scroll a scroll view (no drags
// here).
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
}
