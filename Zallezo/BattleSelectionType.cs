/*
 * Two selection kinds: Cost is 0 and the default value, and Target is 1.
 */
namespace Zallezo
{
	public enum BattleSelectionType
	{
		Cost,
		Target
	}
}
