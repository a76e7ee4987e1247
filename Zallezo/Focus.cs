namespace Zallezo
{
	/// <summary>
	/// Focus targets sent through FocusSender; EyeIcon and FocusIcon read the same numbers.
	/// </summary>
	public static class Focus
	{
		public static class Type
		{
			public const int Permanent = 0;
			public const int Card = 1;
		}
	}
}
