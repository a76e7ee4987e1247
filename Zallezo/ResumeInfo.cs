namespace Zallezo
{
	/// <summary>
	/// The battle left open at the last session, as GameStart returns it; battle_type holds a
	/// BattleType value.
	/// </summary>
	public class ResumeInfo
	{
		public int battle_type;
	}
}
