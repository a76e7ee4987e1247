// Stand-in for NGUI's UIScrollView: moves its own transform (the clipped panel's content)
// plainly. ResetPosition goes back to where it stood when it woke; Scroll moves it up by the given
// amount. No bounds or scroll bars are computed.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	Vector3 mStart;

	void Awake()
	{
		mStart = transform.localPosition;
	}

	public void ResetPosition()
	{
		transform.localPosition = mStart;
	}

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
	}

	public void Scroll(float delta)
	{
		MoveRelative(new Vector3(0f, delta, 0f));
	}

	public void UpdatePosition() { }

	public void UpdateScrollbars() { }
}
