// Stand-in for NGUI's UIInput: a text field. Setting its value runs onChange. There is no
// keyboard: the value is set by code (or by the player stand-in's console).
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public string defaultText = string.Empty;
	public bool isSelected;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	string mValue = string.Empty;

	public string value
	{
		get { return mValue; }
		set
		{
			if (value == null) value = string.Empty;
			if (mValue == value) return;
			mValue = value;
			EventDelegate.Execute(onChange);
		}
	}

	public bool selected
	{
		get { return isSelected; }
		set { isSelected = value; }
	}
}
