/*
 * Holds one battle's settings, shared through ApplicationModel and read by the connector and
 * result panel. ResetFlag returns the mode flags to their defaults between battles.
 */
using Zallezo.data;

namespace Zallezo
{
	public class BattleInfo
	{
		public string ip = string.Empty;
		public int port;
		public string battle_id           = string.Empty;
		public BattleType battle_type;
		public bool isDummy               = true;
		public bool isReplay              = false;
		public ActNotifyResponse replayData;
		public ReplayNotifyGeneral replayGeneral;
		public int replayYourSide         = 0;
		public int deckNo;
		public bool isCustom = false;
		public bool isSpectator = false;
		public bool isComeBack = false;
		public int tutorialStage = 0;
		public int tutorialFlag = 0;
		public int isWinFlag              = 99;
		public string comment;

		public int npcAI = 1;
		public int npcDeckNo = 1;

		public int mode = 0;
		public string stageName;
		public bool gambitHeBotton = false;

		/// <summary>
		/// Only mode flags are reset. Connection, ids, deck, battle_type, npc and stageName fields
		/// keep their values. isDummy becomes false even though its initializer is true.
		/// </summary>
		public void ResetFlag()
		{
			isDummy = false;
			isReplay = false;
			isSpectator = false;
			isComeBack = false;
			tutorialStage = 0;
			tutorialFlag = 0;
			gambitHeBotton = false;
			isWinFlag = 99;
			mode = 0;
			replayYourSide = 0;
		}
	}

}
