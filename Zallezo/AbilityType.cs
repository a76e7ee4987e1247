namespace Zallezo
{
	/// <summary>
	/// Values of AbilityBootInfo.abilityType, numbered as AbilityIconType; any other value is a
	/// static or triggered ability.
	/// </summary>
	public static class AbilityType
	{
		public const int None = (int)AbilityIconType.None;
		public const int Activated = (int)AbilityIconType.Activated;
	}
}
