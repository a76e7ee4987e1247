namespace Zallezo
{
	/// <summary>
	/// Tribe numbers as CardInfo.tribe holds them (the same as TribeType).
	/// </summary>
	public static class Tribe
	{
		public const int None = (int)TribeType.None;
	}
}
