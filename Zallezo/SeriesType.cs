/*
 * Series kinds: None is 0 and Basic is 1.
 */
namespace Zallezo
{
	public enum SeriesType
	{
		None,
		Basic
	}
}
