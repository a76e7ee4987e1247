namespace Zallezo
{
	/// <summary>
	/// Faction numbers as CardInfo.faction holds them (the same as FactionType.Order and War).
	/// </summary>
	public static class Faction
	{
		public const int Lawful = (int)FactionType.Order;
		public const int Chaotic = (int)FactionType.War;
	}
}
