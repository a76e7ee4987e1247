// Stand-in for NGUI's UICamera: the toolkit's event camera. No ray is cast, so lastHit stays
// empty (no collider).
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static RaycastHit lastHit;
}
