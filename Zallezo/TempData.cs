namespace Zallezo
{
	/// <summary>
	/// The champion of the deck chosen for the coming battle.
	/// </summary>
	public static class TempData
	{
		public static int currentChampionMid;
		public static int currentChampionLevel;
	}
}
