/*
 * Two quality levels, Low 0 and High 1, with the same names and values as PreQualityType.
 */
namespace Zallezo
{
	public enum QualityType
	{
		Low,
		High
	}
}
