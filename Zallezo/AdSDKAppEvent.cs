namespace Zallezo
{
	/// <summary>
	/// Event ids that AdSDKManager.SendAnalyticsEvent reports; each id is its own name.
	/// </summary>
	public static class AdSDKAppEvent
	{
		public const string MatchingStart = "MatchingStart";
		public const string MatchingComplete = "MatchingComplete";
		public const string MatchSearchStart = "MatchSearchStart";
		public const string MatchSearchSuccess = "MatchSearchSuccess";
		public const string MatchSearchFail = "MatchSearchFail";
		public const string ErrorClientPopup = "ErrorClientPopup";
		public const string Payment = "Payment";
		public const string CardsGet = "CardsGet";
		public const string DeckChange = "DeckChange";
	}
}
