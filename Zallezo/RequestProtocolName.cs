namespace Zallezo
{
	/// <summary>
	/// The socket requests of GPS matching and invite battles, under the ids PRTID gives them.
	/// </summary>
	public enum RequestProtocolName
	{
		PREQ_GPS_MATCHING = (int)PRTID.PRTID_MATCHING_GPS,
		PREQ_GPS_MATCHING_CONFIRM = (int)PRTID.PRTID_MATCHING_CONFIRM_GPS,
		PREQ_INVITE_BATTLE = (int)PRTID.PRTID_MATCHING_INVITE,
		PREQ_INVITE_BATTLE_CONFIRM = (int)PRTID.PRTID_MATCHING_INVITE_COMP,
		PREQ_MATCH_CANCEL = (int)PRTID.PRTID_MATCHING_CANCEL
	}
}
