namespace Zallezo
{
	/// <summary>
	/// A quest's progress: nowCount of clearCount done, ending at endTime (unix seconds, 0 for
	/// none); performanceId names the achievement its clear unlocks.
	/// </summary>
	public class QuestInfo
	{
		public int questId;
		public int nowCount;
		public int clearCount;
		public int endTime;
		public string performanceId;
	}
}
