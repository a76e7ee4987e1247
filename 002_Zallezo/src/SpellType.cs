namespace Zallezo
{
	/// <summary>
	/// Same names and values as the public CardType, 0 to 5.
	/// </summary>
	internal enum SpellType
	{
		None,
		Creature,
		Sorcery,
		Enchant,
		Weapon,
		Champion
	}
}
