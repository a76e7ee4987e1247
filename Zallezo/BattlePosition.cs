/*
 * Battle positions numbered 1 (Vanguard) to 6 (Aspiroi); 0 names no position.
 */
namespace Zallezo
{
	public enum BattlePosition
	{
		Vanguard = 1,
		LeftWing,
		RightWing,
		LeftRear,
		RightRear,
		Aspiroi
	}
}
