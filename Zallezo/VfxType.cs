/*
 * Effect kinds: None 0, Trail 1 and Appearance 2.
 */
namespace Zallezo
{
	public enum VfxType
	{
		None,
		Trail,
		Appearance
	}
}
