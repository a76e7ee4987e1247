// Stand-in for the social plug-in's SPTwitter. There is no Twitter: Init completes (raising
// "twitter_inited"), but no one is ever signed in: AuthenticateUser raises
// "authentication_failed" and LoadUserData "user_data_failed_to_load", so userInfo stays null.
// Events come on the next frame.
public class SPTwitter : SocialPlugin<SPTwitter>
{
	public TwitterUserInfo userInfo { get; private set; }

	public void Init()
	{
		Inited("twitter_inited");
	}

	public void AuthenticateUser()
	{
		Dispatch("authentication_failed");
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
