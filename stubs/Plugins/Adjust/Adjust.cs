// Stand-in for the Adjust SDK's Adjust class. The SDK only runs on phones; on the desktop player
// it is never enabled, events are dropped, and there is no advertising id (the callback gets null
// on the next frame).
using System;

namespace com.adjust.sdk
{
	public class Adjust
	{
		public static bool isEnabled()
		{
			return false;
		}

		public static void getGoogleAdId(Action<string> onDeviceIdsRead)
		{
			if (onDeviceIdsRead != null) NextFrame.Post(() => onDeviceIdsRead(null));
		}

		public static void trackEvent(AdjustEvent adjustEvent)
		{
		}
	}
}
