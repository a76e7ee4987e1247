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
		/// ChampionMids). These master ids are not in the repository: the values below match no card,
		/// so the check stays off until the real ids are set.
		/// </summary>
		public enum AspiroidMids
		{
			ASPIROID_ERROR = -1,
			ASPIROID_CORE = -2,
			ASPIROID_ERASE = -3,
			ASPIROID_TRASH = -4
		}

		/// <summary>
		/// Mids of the champions matching AspiroidMids; not in the repository either (see above).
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
