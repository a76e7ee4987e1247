/*
 * Defense values Def1 to Def10; each member's number equals the number in its name, and no member
 * is 0.
 */
namespace Zallezo
{
	public enum Def
	{
		Def1 = 1,
		Def2,
		Def3,
		Def4,
		Def5,
		Def6,
		Def7,
		Def8,
		Def9,
		Def10
	}
}
