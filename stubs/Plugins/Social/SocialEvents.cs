// Not a stand-in by itself: the named-event listeners that the social plug-in's SPFacebook and
// SPTwitter share (addEventListener / removeEventListener with a callback taking no arguments).
using System;
using System.Collections.Generic;

class SocialEvents
{
	Dictionary<string, List<Action>> listeners = new Dictionary<string, List<Action>>();

	public void Add(string eventName, Action callback)
	{
		List<Action> list;
		if (!listeners.TryGetValue(eventName, out list))
		{
			list = new List<Action>();
			listeners[eventName] = list;
		}
		list.Add(callback);
	}

	public void Remove(string eventName, Action callback)
	{
		List<Action> list;
		if (listeners.TryGetValue(eventName, out list)) list.Remove(callback);
	}

	/// <summary>Calls the event's listeners on the next frame.</summary>
	public void Dispatch(string eventName)
	{
		NextFrame.Post(() =>
		{
			List<Action> list;
			if (!listeners.TryGetValue(eventName, out list)) return;
			foreach (Action callback in list.ToArray()) callback();
		});
	}
}
