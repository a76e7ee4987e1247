/*
 * Gambit modes numbered 0 (None) to 4 (Master) in listed order.
 */
namespace Zallezo
{
	public enum GambitMode
	{
		None,
		Tutorial,
		Novice,
		Adept,
		Master
	}
}
