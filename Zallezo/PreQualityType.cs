/*
 * Two quality levels, Low 0 and High 1, with the same names and values as QualityType.
 */
namespace Zallezo
{
	public enum PreQualityType
	{
		Low,
		High
	}
}
