namespace Zallezo
{
	/// <summary>
	/// Permanent kinds. The upper-case names are the values the server sends in
	/// PermanentInfo.permanentType; the others are the names the views use for the same values.
	/// 1 is a creature and 5 the champion, as the board code compares them literally.
	/// </summary>
	public static class PermanentType
	{
		public const int CREATURE = 1;
		public const int ENCHANTMENT = 2;
		public const int WEAPON = 3;
		public const int STATUE = 4;

		public const int Creature = CREATURE;
		public const int Enchant = ENCHANTMENT;
		public const int DrawChampion = 5;
		/// <summary>
		/// The champion standing in the mirror.
		/// </summary>
		public const int Mirror = DrawChampion;
	}
}
