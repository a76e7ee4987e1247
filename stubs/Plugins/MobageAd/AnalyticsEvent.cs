// Stand-in for the Mobage ad SDK's AnalyticsEvent: an event id with a user id and key/value
// payload.
using System.Collections.Generic;

namespace Mobage.Ad
{
	public class AnalyticsEvent
	{
		string eventId;
		Dictionary<string, string> payload = new Dictionary<string, string>();

		public AnalyticsEvent(string eventId)
		{
			this.eventId = eventId;
		}

		public string UserId { get; set; }

		public void PutPayload(string key, string value)
		{
			payload[key] = value;
		}
	}
}
