/*
 * Target sides numbered 0 (None) to 3 (Both).
 */
namespace Zallezo
{
	public enum TargetSide
	{
		None,
		You,
		Opponent,
		Both
	}
}
