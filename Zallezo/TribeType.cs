/*
 * Tribes numbered 0 (None) to 28 (Elf) in listed order; inserting a tribe renumbers every tribe
 * after it.
 */
namespace Zallezo
{
	public enum TribeType
	{
		None,
		Knight,
		Therion,
		Pawn,
		Human,
		Agathos,
		Gryphon,
		Seraphim,
		Wolf,
		Spirit,
		Orc,
		Gobling,
		Dragon,
		Troll,
		Ghost,
		Four_Horsemen,
		Minion,
		Guardian,
		Attester,
		Malak,
		Daemon,
		Giant,
		Archer,
		Anchorite,
		Wraith,
		Dworg,
		Grotesque,
		Golem,
		Elf
	}
}
