namespace Zallezo
{
	/// <summary>
	/// The value a DrawCardInfo sent to the server carries in place of a master id.
	/// </summary>
	public static class CardAttributeType
	{
		public const int Card = 0;
	}
}
