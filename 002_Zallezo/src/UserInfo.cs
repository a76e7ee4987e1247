namespace Zallezo
{
	/// <summary>
	/// The player's profile as GameStart, GetUserInfo, BattleEnd and BattleLogInfo return it.
	/// </summary>
	public class UserInfo
	{
		public int userId;
		public string userName;
		public int rating;
		public int winCount;
		public int loseCount;
		public int packnum;
		public int stamina;
		/// <summary>
		/// Seconds until the next stamina point.
		/// </summary>
		public int staminaRecoverTime;
		public int maxDeckNum;
		public int tutorialField;
		/// <summary>
		/// True while the battle tutorial is still to be played.
		/// </summary>
		public bool battleTutorial;
		/// <summary>
		/// True while the deck editor tutorial is still to be played.
		/// </summary>
		public bool deckEditorTutorial;
		public bool isSystemUser;
	}
}
