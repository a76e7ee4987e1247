// Stand-in for NGUI's UIButtonColor: the state (normal, hover, pressed, disabled) of a button and
// the object whose look follows it. Only the state is kept; nothing is tinted.
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
	public enum State
	{
		Normal,
		Hover,
		Pressed,
		Disabled,
	}

	public GameObject tweenTarget;
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	protected State mState = State.Normal;
	protected bool mInitDone;

	protected virtual void OnInit()
	{
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
	}

	public virtual void SetState(State state, bool instant)
	{
		if (!mInitDone)
		{
			mInitDone = true;
			OnInit();
		}
		mState = state;
	}
}
