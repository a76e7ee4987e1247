/*
 * Action kinds start at 1 (Spell) and end at 4 (Discard), so the default value 0 matches no
 * member.
 */
using System;

namespace Zallezo
{
	public enum ActionType
	{
		Spell = 1,
		Action,
		Ability,
		Discard
	}
}
