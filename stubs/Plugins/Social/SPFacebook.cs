// Stand-in for the social plug-in's SPFacebook. There is no Facebook: Init completes (raising
// "facebook_inited"), but no one is ever signed in: Login raises "authentication_failed" and
// LoadUserData "user_data_failed_to_load", so userInfo stays null. Events come on the next frame.
using System;

public class SPFacebook : SA_Singleton<SPFacebook>
{
	SocialEvents events = new SocialEvents();

	public bool IsInited { get; private set; }

	public FacebookUserInfo userInfo { get; private set; }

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
		events.Dispatch("facebook_inited");
	}

	public void Login(string scopes)
	{
		events.Dispatch("authentication_failed");
	}

	public void LoadUserData()
	{
		events.Dispatch("user_data_failed_to_load");
	}

	public void Logout()
	{
		userInfo = null;
	}
}

/// <summary>Stand-in for the social plug-in's Facebook user data.</summary>
public class FacebookUserInfo
{
	public string id;
}
