namespace Zallezo
{
	/// <summary>
	/// An NPC opponent of the practice list and the champion it plays.
	/// </summary>
	public class PracticeInfo
	{
		public int npcId;
		public int championMid;
	}
}
