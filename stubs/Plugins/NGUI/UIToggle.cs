// Stand-in for NGUI's UIToggle: a check box. Setting its value runs onChange with
// UIToggle.current set (unless it is set from inside a toggle's onChange, as in the toolkit);
// checking one toggle of a group unchecks the others, and the last checked toggle of a group
// stays checked unless optionCanBeNone. A value set before Start only becomes the starting value,
// which Start applies (running onChange), as the toolkit does. A click (the message "OnClick")
// flips it.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
	static List<UIToggle> list = new List<UIToggle>();

	public static UIToggle current;

	public int group;
	public bool startsActive;
	public bool optionCanBeNone;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive = true;
	bool mStarted;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else Set(value, false);
		}
	}

	public bool isChecked
	{
		get { return value; }
		set { this.value = value; }
	}

	void OnEnable()
	{
		list.Add(this);
	}

	void OnDisable()
	{
		list.Remove(this);
	}

	void Start()
	{
		mStarted = true;
		mIsActive = !startsActive;
		Set(startsActive, true);
	}

	void OnClick()
	{
		if (enabled) value = !value;
	}

	void Set(bool state, bool starting)
	{
		if (mIsActive == state) return;
		list.RemoveAll(t => t == null);
		if (!state && !starting && group != 0 && !optionCanBeNone)
		{
			bool other = false;
			foreach (UIToggle t in list)
			{
				if (t != this && t.group == group && t.mIsActive) other = true;
			}
			if (!other) return;
		}
		mIsActive = state;
		if (state && group != 0)
		{
			foreach (UIToggle t in list.ToArray())
			{
				if (t != this && t.group == group && t.mStarted) t.Set(false, false);
			}
		}
		if (current != null) return;
		current = this;
		try
		{
			EventDelegate.Execute(onChange);
		}
		finally
		{
			current = null;
		}
	}
}
