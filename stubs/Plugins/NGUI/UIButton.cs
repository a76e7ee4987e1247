// Stand-in for NGUI's UIButton: a click (delivered as the message "OnClick", as the toolkit's
// camera sends it) runs the onClick list. Presses and drags change the state, which picks the
// sprite shown on the button.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	bool mEnabled = true;

	public bool isEnabled
	{
		get { return enabled && mEnabled; }
		set
		{
			if (mEnabled == value) return;
			mEnabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	protected virtual void OnEnable()
	{
		if (!mInitDone) OnInit();
		SetState(isEnabled ? State.Normal : State.Disabled, true);
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (!isEnabled) return;
		SetState(isPressed ? State.Pressed : State.Normal, false);
	}

	protected virtual void OnDragOver()
	{
		if (!isEnabled) return;
		SetState(State.Pressed, false);
	}

	protected virtual void OnClick()
	{
		if (!isEnabled) return;
		EventDelegate.Execute(onClick);
	}

	public override void SetState(State state, bool immediate)
	{
		base.SetState(state, immediate);
		switch (state)
		{
			case State.Normal: SetSprite(normalSprite); break;
			case State.Hover: SetSprite(hoverSprite); break;
			case State.Pressed: SetSprite(pressedSprite); break;
			case State.Disabled: SetSprite(disabledSprite); break;
		}
	}

	protected void SetSprite(string sp)
	{
		if (string.IsNullOrEmpty(sp)) return;
		GameObject target = tweenTarget != null ? tweenTarget : gameObject;
		UISprite sprite = target.GetComponent<UISprite>();
		if (sprite != null) sprite.spriteName = sp;
	}
}
