/*
 * Overrides SendMatching to send a practice request with code 1006 and only the user id. It sends
 * straight on the current socket, without the connection check used in the base class.
 */
namespace Zallezo
{
	public class PracticeMatchingWorker : MatchingWorker
	{
		public override void SendMatching()
		{
			MonoBehaviourSingleton<AdSDKManager>.Instance.SendAnalyticsEvent(AdSDKAppEvent.MatchingStart);
			Zallezo.data.PracticeMatchingRequest practiceMatchingRequest = new Zallezo.data.PracticeMatchingRequest();
			practiceMatchingRequest.user_id = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.userId;
			this.soc.sendRequest(new CommonSocketData(1006, practiceMatchingRequest.user_id, practiceMatchingRequest, true));
		}
	}
}
