namespace Zallezo
{
	/// <summary>
	/// The player's experience after a battle, as BattleEnd returns it; the client reads none of it.
	/// </summary>
	public class UserChampionInfo
	{
	}
}
