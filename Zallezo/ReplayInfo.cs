/*
 * Plain data for one replay, as it arrives in the replay list response.
 */
namespace Zallezo
{
	public class ReplayInfo {
		public string battleId;
		public string replayURL;
		public int championMid;
		public string enemyName;
		public int enemyChampionMid;
		public int battleTime;
	}
}
