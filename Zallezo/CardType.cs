/*
 * Card kinds numbered 0 to 5; SpellType reuses these names and values.
 */
namespace Zallezo
{
	public enum CardType
	{
		None,
		Creature,
		Sorcery,
		Enchant,
		Weapon,
		Champion
	}
}
