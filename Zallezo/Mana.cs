/*
 * Mana values Mana0 to Mana9; each member's number equals the number in its name.
 */
namespace Zallezo
{
	public enum Mana
	{
		Mana0,
		Mana1,
		Mana2,
		Mana3,
		Mana4,
		Mana5,
		Mana6,
		Mana7,
		Mana8,
		Mana9
	}
}
