// Stand-in for the social plug-in's SPFacebook. There is no Facebook: Init completes (raising
// "facebook_inited"), but no one is ever signed in: Login raises "authentication_failed" and
// LoadUserData "user_data_failed_to_load", so userInfo stays null. Events come on the next frame.
public class SPFacebook : SocialPlugin<SPFacebook>
{
	public FacebookUserInfo userInfo { get; private set; }

	public void Init()
	{
		Inited("facebook_inited");
	}

	public void Login(string scopes)
	{
		Dispatch("authentication_failed");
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
