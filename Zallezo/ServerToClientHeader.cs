/*
 * Holds the integer message codes that tag each ServerToClientParam, plus a test for the codes
 * that ask the player to make a choice. The values are static readonly ints rather than an enum,
 * so fields such as ServerToClientParam.header are compared against them as plain numbers.
 */
namespace Zallezo
{
	public class ServerToClientHeader
	{
		public static readonly int Init = 1;
		public static readonly int Draw = 2;
		public static readonly int Discard = 3;
		public static readonly int UpdateParam = 4;
		public static readonly int ManaPool = 5;
		public static readonly int PutPermanent = 6;
		public static readonly int DestroyPermanent = 7;
		public static readonly int Attack = 8;
		public static readonly int PlaySpell = 9;
		public static readonly int PlayAbility = 10;
		public static readonly int Direct = 11;
		public static readonly int Finish = 12;
		public static readonly int History = 13;
		public static readonly int HandsToLibrary = 14;
		public static readonly int SpecialCard = 15;
		public static readonly int AddGraveyard = 16;
		public static readonly int RemoveGraveyard = 17;
		public static readonly int UpdateManaCost = 18;
		public static readonly int FieldToHands = 19;
		public static readonly int BoardInfo = 20;
		public static readonly int StartTurn = 21;
		/// <summary>
		/// Replay data carries per-turn board snapshots under this code; BattleReplayWorker
		/// relabels one of them as BoardInfo when it jumps to a turn.
		/// </summary>
		public static readonly int ReplayBoardInfo = 22;
		public static readonly int PositionInfo = 23;
		public static readonly int MulliganPhase = 31;
		public static readonly int MainPhase = 32;
		public static readonly int DiscardPhase = 33;
		/// <summary>
		/// SelectPhase has the same value 33 as DiscardPhase, so any comparison against either one
		/// matches both.
		/// </summary>
		public static readonly int SelectPhase = 33;
		public static readonly int Triggered = 34;
		public static readonly int RadioChat = 35;
		public static readonly int SelectionAtResolving = 36;
		public static readonly int Focus = 51;
		public static readonly int ForceReflesh = 61;


		/// <summary>
		/// Private, so no instance can be created and only the static members are used.
		/// </summary>
		private ServerToClientHeader()
		{
		}

		
		/// <summary>
		/// True for the mulligan, main and discard phases (and so also for the select phase) and
		/// for Triggered. For example, 34 gives true and 36 gives false.
		/// </summary>
		public static bool IsChoice(int header)
		{
			return header == ServerToClientHeader.MulliganPhase || header == ServerToClientHeader.MainPhase || header == ServerToClientHeader.DiscardPhase || header == ServerToClientHeader.Triggered;
		}
		
	}
}
