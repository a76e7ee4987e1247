/*
 * Factions numbered 0 (None) to 5 (Neutral); None is the default value.
 */
namespace Zallezo
{
	public enum FactionType
	{
		None,
		Order,
		War,
		Wisdom,
		Wild,
		Neutral
	}
}
