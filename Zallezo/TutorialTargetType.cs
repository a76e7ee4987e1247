/*
 * Tutorial target kinds numbered 1 (Dcid) to 5 (TurnEnd); 0 names no member.
 */
namespace Zallezo
{
	public enum TutorialTargetType
	{
		Dcid = 1,
		Position,
		Area,
		Ability,
		TurnEnd
	}
}
