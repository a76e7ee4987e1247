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
		/// <summary>
		/// The tutorials done, one bit a tutorial type (the type SkipTutorialService sends): 1 battle, 2 deck edit.
		/// The server and both skips set it.
		/// </summary>
		public int tutorialField;
		/// <summary>
		/// True while the battle tutorial (type 1) is still to be played.
		/// </summary>
		public bool battleTutorial { get { return (tutorialField & 1) == 0; } }
		/// <summary>
		/// True while the deck editor tutorial is still to be played.
		/// </summary>
		public bool deckEditorTutorial { get { return (tutorialField & (int)TutorialController.tutorialDivisions.DECK_EDIT) == 0; } }
		public bool isSystemUser;
	}
}
