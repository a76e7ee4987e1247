/*
 * Target areas numbered 0 to 6; BattleField, 0, is the default value.
 */
namespace Zallezo
{
	public enum TargetAreaType
	{
		BattleField,
		Hands,
		Library,
		Graveyard,
		Stack,
		Mana,
		CurrentCard
	}
}
