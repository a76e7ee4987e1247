// Stand-in for the Adjust SDK's AdjustEvent: an event token with callback parameters.
using System.Collections.Generic;

namespace com.adjust.sdk
{
	public class AdjustEvent
	{
		string eventToken;
		Dictionary<string, string> callbackParameters = new Dictionary<string, string>();

		public AdjustEvent(string eventToken)
		{
			this.eventToken = eventToken;
		}

		public void addCallbackParameter(string key, string value)
		{
			callbackParameters[key] = value;
		}
	}
}
