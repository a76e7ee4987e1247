// Stand-in for NGUI's UIEventTrigger: runs its lists when the object is clicked, pressed or
// released (the messages "OnClick" and "OnPress"), with UIEventTrigger.current set.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
	public static UIEventTrigger current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();

	void Run(List<EventDelegate> list)
	{
		UIEventTrigger previous = current;
		current = this;
		try
		{
			EventDelegate.Execute(list);
		}
		finally
		{
			current = previous;
		}
	}

	void OnClick()
	{
		Run(onClick);
	}

	void OnPress(bool pressed)
	{
		Run(pressed ? onPress : onRelease);
	}
}
