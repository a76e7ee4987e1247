/*
 * Common input events numbered 0 to 5, in the same order as the first six of DrawnCardEventType.
 */
namespace Zallezo
{
	public enum DrawnCommonEventType
	{
		Click,
		DoubleClick,
		Press,
		Drag,
		Release,
		Hold
	}
}
