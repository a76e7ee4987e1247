/*
 * History entry kinds numbered 0 (NONE) to 5 (ABILITY).
 */
namespace Zallezo
{
	public enum HistoryType
	{
		NONE,
		ATTACK,
		SPELL_CREATURE,
		SPELL_ENCHANT,
		SPELL_SORCERY,
		ABILITY
	}
}
