namespace Zallezo
{
	/// <summary>
	/// A row of the friend or black list: the same player summary (uid, name, title_id, rating,
	/// lastlogin) that the battle list gives for each player.
	/// </summary>
	public class FriendInfo : BattlePlayerInfo
	{
	}
}
