// Stand-in for the social plug-in's SPTwitter. There is no Twitter: Init completes (raising
// "twitter_inited"), but no one is ever signed in: AuthenticateUser raises
// "authentication_failed" and LoadUserData "user_data_failed_to_load", so userInfo stays null.
// Events come on the next frame.
using System;

public class SPTwitter : SA_Singleton<SPTwitter>
{
	SocialEvents events = new SocialEvents();

	public bool IsInited { get; private set; }

	public TwitterUserInfo userInfo { get; private set; }

	public void addEventListener(string eventName, Action callback)
	{
		events.Add(eventName, callback);
	}

	public void removeEventListener(string eventName, Action callback)
	{
		events.Remove(eventName, callback);
	}

	public void Init()
	{
		IsInited = true;
		events.Dispatch("twitter_inited");
	}

	public void AuthenticateUser()
	{
		events.Dispatch("authentication_failed");
	}

	public void LoadUserData()
	{
		events.Dispatch("user_data_failed_to_load");
	}

	public void LogOut()
	{
		userInfo = null;
	}
}

/// <summary>Stand-in for the social plug-in's Twitter user data.</summary>
public class TwitterUserInfo
{
	public string id;
}
