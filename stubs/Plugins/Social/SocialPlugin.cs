// Not a stand-in by itself: what the social plug-in's SPFacebook and SPTwitter share. Named-event
// listeners (addEventListener / removeEventListener with a callback taking no arguments), called on
// the next frame; Init, which completes at once; and LoadUserData, which fails, as no one is signed in.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class SocialPlugin<T> : SA_Singleton<T> where T : MonoBehaviour
{
	Dictionary<string, List<Action>> listeners = new Dictionary<string, List<Action>>();

	public bool IsInited { get; private set; }

	public void addEventListener(string eventName, Action callback)
	{
		List<Action> list;
		if (!listeners.TryGetValue(eventName, out list))
		{
			list = new List<Action>();
			listeners[eventName] = list;
		}
		list.Add(callback);
	}

	public void removeEventListener(string eventName, Action callback)
	{
		List<Action> list;
		if (listeners.TryGetValue(eventName, out list)) list.Remove(callback);
	}

	/// <summary>Marks the plug-in as started and raises its started event.</summary>
	protected void Inited(string eventName)
	{
		IsInited = true;
		Dispatch(eventName);
	}

	public void LoadUserData()
	{
		Dispatch("user_data_failed_to_load");
	}

	/// <summary>Calls the event's listeners on the next frame.</summary>
	protected void Dispatch(string eventName)
	{
		NextFrame.Post(() =>
		{
			List<Action> list;
			if (!listeners.TryGetValue(eventName, out list)) return;
			foreach (Action callback in list.ToArray()) callback();
		});
	}
}
