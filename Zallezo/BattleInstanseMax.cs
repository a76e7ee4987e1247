/*
 * Battle maximums held as values: Creature 5, Enchant 3, Hands 7. Weapon and Giant are both 1, so
 * the value 1 can't tell them apart.
 */
namespace Zallezo
{
	public enum BattleInstanseMax
	{
		Creature = 5,
		Enchant = 3,
		Weapon = 1,
		Hands = 7,
		Giant = 1
	}
}
