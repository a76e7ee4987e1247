/*
 * Battle modes: None is 0, then NormalMatch 1 through Gambit 6.
 */
namespace Zallezo
{
	public enum BattleType
	{
		None,
		NormalMatch = 1,
		Tournament,
		GPSMatch,
		InviteMatch,
		Practice,
		Gambit
	}
}
