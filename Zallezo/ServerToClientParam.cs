/*
 * Carries one message from the server to the battle client, whether it arrives live or is replayed
 * from stored data. The header field, compared against ServerToClientHeader codes, says which of
 * the many other fields matter for that message. The constructor fills every list and both
 * per-side arrays, so consumers can read them without null checks. The helper methods pick out one
 * side's player, mana or cards, and isCommon sets apart the headers it lists from the rest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo
{
	[Serializable]
	public class ServerToClientParam
	{
		public int header;
		public int time;
		public int turnTime;
		public int remainTurnTime;
		public int remainLibraryNum;
		public int activeSide;
		public int pid;
		public int targetPid;
		public int side;
		public int dcid;
		public int mid;
		public int permanentType;
		public int directId;
		/// <summary>
		/// Turn number the message belongs to; BattleReplayWorker filters replay messages on it and
		/// matches the board snapshot by it.
		/// </summary>
		public int turn;
		public int step;
		public int selectNum;
		public int actionType;
		public int targetArea;
		public int cancelableFlag;
		public int doubleAttackFlag;
		public int status;
		public int enemyRating;
		public int chat_number;
		public int parentSeqId;
		public int parentForce;
		public bool processed;
		public List<SelectTargetInfo> selectTargetList;
		public List<HandInfo> handList;
		public PlayerInfo[] players;
		public List<PermanentInfo> permanentList;
		public ManaInfo[] manas;
		public List<TargetInfo> targetInfoList;
		public List<HistoryBase> historyInfoList;
		public List<DrawCardInfo> cardList;
		public List<PositionInfo> positionList;
		public List<AbilityInfo> abilityList;
		public List<StartHandInfo> startHandList;
		public List<TutorialInfo> tutorialInfo;
		
		/// <summary>
		/// A header of 0 or below leaves the field at its default of 0.
		/// </summary>
		public ServerToClientParam(int header = 0)
		{
			this.selectTargetList = new List<SelectTargetInfo>();
			this.handList = new List<HandInfo>();
			// Two entries, one per side: side 1 maps to index 0 and side 2 maps to index 1.
			this.players = new PlayerInfo[] { new PlayerInfo(), new PlayerInfo() };
			this.permanentList = new List<PermanentInfo>();
			this.manas = new ManaInfo[] { new ManaInfo(), new ManaInfo() };
			this.targetInfoList = new List<TargetInfo>();
			this.historyInfoList = new List<HistoryBase>();
			this.cardList = new List<DrawCardInfo>();
			this.positionList = new List<PositionInfo>();
			this.abilityList = new List<AbilityInfo>();
			this.startHandList = new List<StartHandInfo>();
			this.tutorialInfo = new List<TutorialInfo>();
			if (header > 0)
			{
				this.header = header;
			}
		}

		/// <summary>
		/// Side is 1-based, so side 1 returns players[0]. An empty array gives null, but a side
		/// outside 1 to Length throws IndexOutOfRangeException.
		/// </summary>
		public PlayerInfo GetPlayerBySide(int side)
		{
			if (this.players.Length <= 0)
			{
				return null;
			}
			return this.players[side - 1];
		}

		/// <summary>
		/// Uses the same 1-based side indexing as GetPlayerBySide, applied to the manas array.
		/// </summary>
		public ManaInfo GetManaBySide(int side)
		{
			if (this.manas.Length <= 0)
			{
				return null;
			}
			return this.manas[side - 1];
		}

		public List<DrawCardInfo> GetCardListBySide(int side)
		{
			// Returns a new list of the cards whose side matches. It is empty when none match, and
			// adding or removing items in it does not change cardList.
			return this.cardList.FindAll((DrawCardInfo a) => { return a.side == side; });
		}

		/// <summary>
		/// True for Init through FieldToHands, BoardInfo, StartTurn, PositionInfo and the mulligan,
		/// main and select phases. History, ReplayBoardInfo, Triggered, RadioChat,
		/// SelectionAtResolving, Focus and ForceReflesh give false. Because SelectPhase equals
		/// DiscardPhase, discard-phase messages also count as common.
		/// </summary>
		public bool isCommon
		{
			get
			{
				if (this.header == ServerToClientHeader.Init 
					|| this.header == ServerToClientHeader.Draw 
					|| this.header == ServerToClientHeader.Discard
					|| this.header == ServerToClientHeader.UpdateParam 
					|| this.header == ServerToClientHeader.ManaPool
					|| this.header == ServerToClientHeader.PutPermanent
					|| this.header == ServerToClientHeader.DestroyPermanent 
					|| this.header == ServerToClientHeader.Attack 
					|| this.header == ServerToClientHeader.PlaySpell 
					|| this.header == ServerToClientHeader.PlayAbility 
					|| this.header == ServerToClientHeader.Direct 
					|| this.header == ServerToClientHeader.Finish 
					|| this.header == ServerToClientHeader.HandsToLibrary 
					|| this.header == ServerToClientHeader.SpecialCard 
					|| this.header == ServerToClientHeader.AddGraveyard 
					|| this.header == ServerToClientHeader.RemoveGraveyard 
					|| this.header == ServerToClientHeader.UpdateManaCost 
					|| this.header == ServerToClientHeader.FieldToHands
					|| this.header == ServerToClientHeader.BoardInfo
					|| this.header == ServerToClientHeader.StartTurn
					|| this.header == ServerToClientHeader.PositionInfo
					|| this.header == ServerToClientHeader.MulliganPhase 
					|| this.header == ServerToClientHeader.MainPhase 
					|| this.header == ServerToClientHeader.SelectPhase)
				{
					return true;
				}
				return false;
			}
		}
		
	}
}
