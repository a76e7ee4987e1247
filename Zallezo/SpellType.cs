namespace Zallezo
{
	/// <summary>
	/// Same names and values as the public CardType, 0 to 5. UNIT and NET are other names of
	/// Creature and Champion; AbilityWithoutTargetSelect, 6, is a spell that needs no target.
	/// </summary>
	internal enum SpellType
	{
		None,
		Creature,
		Sorcery,
		Enchant,
		Weapon,
		Champion,
		AbilityWithoutTargetSelect,
		UNIT = Creature,
		NET = Champion
	}
}
