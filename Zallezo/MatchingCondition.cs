/*
 * Matching conditions: None is 0 and Rating is 1.
 */
namespace Zallezo
{
	public enum MatchingCondition
	{
		None,
		Rating
	}
}
