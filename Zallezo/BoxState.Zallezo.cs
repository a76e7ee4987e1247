/*
 * Box states numbered 0 to 6 in listed order; normal is the default value.
 */
namespace Zallezo
{
	public enum BoxState
	{
		normal,
		battle,
		shop,
		deckeditor,
		oppornentTurn,
		yourTurn,
		battleEnd
	}
}
