namespace Zallezo
{
	/// <summary>
	/// Fixed values the deck editor checks cards against.
	/// </summary>
	public static class ApplicationConfig
	{
		/// <summary>
		/// Spell type numbers as CardInfo.spellType holds them.
		/// </summary>
		public enum EstimatedSpellTypes
		{
			CHAMPION = (int)SpellType.Champion
		}

		/// <summary>
		/// Mids of the creature cards that may not share a deck with their own champion (same names in
		/// ChampionMids). The values below match no card, so the check never fires.
		/// </summary>
		public enum AspiroidMids
		{
			ASPIROID_ERROR = -1,
			ASPIROID_CORE = -2,
			ASPIROID_ERASE = -3,
			ASPIROID_TRASH = -4
		}

		/// <summary>
		/// Mids of the champions matching AspiroidMids.
		/// </summary>
		public enum ChampionMids
		{
			ASPIROID_ERROR = -1,
			ASPIROID_CORE = -2,
			ASPIROID_ERASE = -3,
			ASPIROID_TRASH = -4
		}
	}
}
