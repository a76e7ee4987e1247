namespace Zallezo
{
	/// <summary>
	/// The player's wins and losses with one faction, as BattleLogInfo returns them.
	/// </summary>
	public class FactionInfo
	{
		public int faction;
		public int win_count;
		public int lose_count;
	}
}
