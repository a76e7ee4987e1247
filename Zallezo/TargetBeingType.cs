namespace Zallezo
{
	/// <summary>
	/// What a TargetInfo sent to the server points at; None is used for cards.
	/// </summary>
	public static class TargetBeingType
	{
		public const int None = 0;
		public const int Player = 1;
		public const int Creature = 2;
		public const int Enchant = 3;
	}
}
