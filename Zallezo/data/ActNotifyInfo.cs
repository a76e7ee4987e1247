/*
 * Serializable payload for one in-game notification. It combines scalar turn, timing, selection
 * and flag fields with lists of selectable targets, hand cards, starting hand, players,
 * permanents, mana, targets, history, cards, positions, abilities and tutorial data. A single
 * message can therefore carry all of these together.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Zallezo.data
{
	[System.Serializable]
	public class ActNotifyInfo
	{
		public int header;
		public int tutorialStage;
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
		public int turn;
		public int step;
		public int selectNum;
		public int actionType; // NOTE:アクションタイプ
		public int targetArea; // NOTE:ターゲットエリア
		public int cancelableFlag; // NOTE キャンセル可能なら1 フェイズが移った場合は2
		public int doubleAttackFlag;
		public int status;
		public int enemyRating;

		// ターゲットを決めなければいけない時に利用される物
		public System.Collections.Generic.List<SelectTargetInfo> selectTargetList;
		// 手札情報
		public System.Collections.Generic.List<HandInfo> handList;

		
		/// <summary>
		/// None of the list fields have initializers, so each one is null until a deserializer or
		/// caller assigns it. Check for null before iterating.
		/// </summary>
		public System.Collections.Generic.List<StartHandInfo>  startHandList;
		public System.Collections.Generic.List<PlayerInfo> players;
		public System.Collections.Generic.List<PermanentInfo> permanentList;
		public System.Collections.Generic.List<ManaInfo> manas;
		public System.Collections.Generic.List<TargetInfo> targetInfoList;
		public System.Collections.Generic.List<HistoryInfo> historyInfoList;
        public System.Collections.Generic.List<CardInfo> cardList;
        public System.Collections.Generic.List<PositionInfo> positionList;
		public System.Collections.Generic.List<AbilityInfo> abilityList;
		public System.Collections.Generic.List<TutorialInfo> tutorialInfo;
	}
}
