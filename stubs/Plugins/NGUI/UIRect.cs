// Stand-in for NGUI's UIRect: the base of widgets and panels, with an alpha and four anchors that
// keep what is set on them (nothing is laid out from them).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	[System.Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();

	public abstract float alpha { get; set; }

	public void ResetAnchors() { }

	public void UpdateAnchors() { }
}
