// Stand-in for the Mobage ad SDK's AdEventReporter. There is no ad server to report to, so each
// event is reported as not sent: its error callback runs on the next frame.
using System;

namespace Mobage.Ad
{
	public class AdEventReporter
	{
		public void SendLaunchEvent(LaunchEvent launchEvent, Action<bool, string> onSuccess, Action<AdError> onError)
		{
			Fail(onError);
		}

		public void SendAnalyticsEvent(AnalyticsEvent analyticsEvent, Action onSuccess, Action<AdError> onError)
		{
			Fail(onError);
		}

		static void Fail(Action<AdError> onError)
		{
			if (onError != null) NextFrame.Post(() => onError(new AdError("NoAdServer")));
		}
	}
}
