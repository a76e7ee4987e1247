// Stand-in for the GrowthPush SDK's GrowthPush class (push notifications). The desktop player
// gets no pushes: calls are accepted and kept, and there is never a current notification.
using System.Collections.Generic;

public class GrowthPush
{
	public enum Environment
	{
		PRODUCTION,
	}

	static Dictionary<string, string> tags = new Dictionary<string, string>();

	public static void Initialize(int applicationId, string secret, Environment environment, bool debug, string senderId)
	{
	}

	public static void TrackEvent(string name)
	{
	}

	public static void SetDeviceTags()
	{
	}

	public static void SetTag(string name, string value)
	{
		tags[name] = value;
	}

	public static void ClearBadge()
	{
	}

	public static string GetCurrentNtf()
	{
		return null;
	}

	public static void ResetNtf()
	{
	}
}
