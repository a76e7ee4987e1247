namespace Zallezo
{
	/// <summary>
	/// Skill names the battle cameras alias (Skill.Action.Shot, Skill.Attribute); they hold no
	/// data.
	/// </summary>
	public class Skill
	{
		public class Action
		{
			public class Shot
			{
			}
		}

		public class Attribute
		{
		}
	}
}
