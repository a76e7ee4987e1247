namespace Zallezo
{
	/// <summary>
	/// The tournament the player looks at: the fields of the TournamentInfo reply, copied from it
	/// and kept in ApplicationModel.
	/// </summary>
	public class TournamentInfo : ProtocolService.TournamentService.Response
	{
	}
}
