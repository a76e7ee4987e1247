/*
 * Keeps the client's battle state in step with server messages. UpdateData dispatches each
 * ServerToClientParam by its header: it adds or removes hand cards and field permanents in the
 * stage's battle data, starts the select or main phase, and refreshes the turn timer. Cards are
 * keyed by dcid and permanents by pid, and adds skip ids already present, so repeated messages do
 * not create duplicates. DelayedExecMain can run the main phase early and switch on preExecMain.
 * While that flag is on, later MainPhase messages run the main phase directly, until an opponent's
 * turn clears it.
 */
using System;

namespace Zallezo
{
	public class ReceiveParamPreprocesser
	{
		public BattleStage stage;

		/// <summary>
		/// Set by DelayedExecMain and cleared at the start of an opponent's turn; MainPhase
		/// messages run ExecMainPhase only while it is true.
		/// </summary>
		private	bool _preExecMain;

		public ReceiveParamPreprocesser(BattleStage stage)
		{
			this.stage = stage;
		}

		public BattleStage.Widgets widgets
		{
			get { return stage.widgets; }
		}
		public BattleStageData battleData
		{
			get { return stage.battleData; }
		}

		public bool preExecMain{
			get{ 
				return _preExecMain;
			}
			// Writes are ignored during a tutorial, so there the flag keeps its earlier value and
			// MainPhase messages only log.
			set{
				if (!isTutorial) {
					_preExecMain = value;
				}
			}
		}

		private bool isTutorial
		{
			get {
				// Read from the ApplicationModel singleton on every access; any positive flag
				// counts as a tutorial.
				return MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo.tutorialFlag > 0;
			}
		}

		/// <summary>
		/// Only one header branch runs per message. The timer update at the end follows every
		/// branch except the two early returns for select and main phase.
		/// </summary>
		public void UpdateData(ServerToClientParam param)
		{
			if (param.header == ServerToClientHeader.Init)
			{
				InitData(param);
			}
			else if (param.header == ServerToClientHeader.Draw)
			{
				AddCard(param);
			}
			else if (param.header == ServerToClientHeader.Discard)
			{
				RemoveCard(param);
			}
			else if (param.header == ServerToClientHeader.UpdateParam)
			{
				// UpdateParam shares AddPermanent, so only permanents with new pids are added and
				// existing entries are not replaced.
				AddPermanent(param);
			}
			else if (param.header == ServerToClientHeader.PutPermanent)
			{
				AddPermanent(param);
			}
			else if (param.header == ServerToClientHeader.DestroyPermanent)
			{
				RemovePermanent(param);
			}
			else if (param.header == ServerToClientHeader.PlaySpell)
			{
				RemoveCard(param.dcid);
			}
			else if (param.header == ServerToClientHeader.HandsToLibrary)
			{
				RemoveCard(param);
			}
			else if (param.header == ServerToClientHeader.FieldToHands)
			{
				// The permanent must be read before RemovePermanent drops it, because its dcid
				// builds the hand card and the master data supplies the mid.
				DrawnPermanent drawnPermanent = battleData.GetPermanent(param.pid);
				AddCard(new DrawCardInfo(MonoBehaviourSingleton<LocalMasterManager>.Instance.GetCard(drawnPermanent.dcid).mid, drawnPermanent.dcid, 0, 0));
				RemovePermanent(param.pid);
			}
			else if (param.header == ServerToClientHeader.BoardInfo)
			{
				// InitData clears both lists first, so the board is rebuilt from the cards of
				// param.side and from the permanent list.
				InitData(param);
				AddCard(param);
				AddPermanent(param);
			}
			else if (param.header == ServerToClientHeader.SelectPhase)
			{
				// Until the stage has finished its first main or select phase, these messages are
				// dropped, and their timer update is skipped too.
				if(!stage.isDoneFirstMainOrSelect){
					return;
				}
				ExecSelectPhase(param);
			}
			else if (param.header == ServerToClientHeader.StartTurn)
			{
				// The countdown stops at each turn start. The new remaining time is then set by
				// the common update below, because StartTurn is in IsUpdateTimeBoard.
				widgets.timeBoard.StopUpdateRemain();
				if(param.activeSide != battleData.you.side){ //相手のターンか
					preExecMain = false;
				}
			}
			else if (param.header == ServerToClientHeader.SpecialCard)
			{
				AddCard(param);
			}
			else if (param.header == ServerToClientHeader.MainPhase)
			{
				if(!stage.isDoneFirstMainOrSelect){
					return;
				}
				if (preExecMain) {
					ExecMainPhase(param);
					Debug.Log("PreExecMain : TRUE", 11, 1);
				}else{
					Debug.Log("PreExecMain : false", 11, 1);
				}
			}

			if(IsUpdateTimeBoard(param.header)){
				battleData.remainTurnTime = param.remainTurnTime;
				UpdateTimeBoard(true);
			}
		}

		/// <summary>
		/// Resets the battle-start flag and empties both selectable lists before the board is
		/// rebuilt.
		/// </summary>
		private void InitData(ServerToClientParam param)
		{
			battleData.InitData(param);
			battleData.currentSide = param.activeSide;
			battleData.turnTime = param.turnTime;
			battleData.remainTurnTime = param.remainTurnTime;
			battleData.isBattleStart = false;
			// 内部データを初期化
			battleData.selectableCardList.Clear();
			battleData.selectablePermanentList.Clear();
			foreach (PlayerInfo player in param.players)
			{
			}
		}

		private void AddCard(ServerToClientParam param)
		{
			foreach (DrawCardInfo drawCard in param.GetCardListBySide(param.side))
			{
				AddCard(drawCard);
			}
		}

		private void AddCard(DrawCardInfo drawCard)
		{
			// If a card's dcid is already listed, it is ignored, so redrawing the same card keeps
			// one entry.
			if (battleData.selectableCardList.Exists((a)=>a.dcid == drawCard.dcid))
			{
				return;
			}
			battleData.selectableCardList.Add(drawCard);
		}

		private void RemoveCard(ServerToClientParam param)
		{
			foreach (DrawCardInfo drawCard in param.GetCardListBySide(param.side))
			{
				// RemoveAll drops every entry with the matching dcid, and an unknown dcid leaves
				// the list unchanged.
				battleData.selectableCardList.RemoveAll((a)=>a.dcid == drawCard.dcid);
			}
		}
		private void RemoveCard(int dcid)
		{
			battleData.selectableCardList.RemoveAll((a)=>a.dcid == dcid);
		}

		private void AddPermanent(ServerToClientParam param)
		{
			foreach (PermanentInfo pinfo in param.permanentList)
			{
				if (battleData.selectablePermanentList.Exists((a)=>a.pid == pinfo.pid))
				{
					continue;
				}
				battleData.selectablePermanentList.Add(pinfo);
			}
		}

		private void RemovePermanent(ServerToClientParam param)
		{
			foreach (PermanentInfo pinfo in param.permanentList)
			{
				battleData.selectablePermanentList.RemoveAll((a)=>a.pid == pinfo.pid);
			}
		}
		private void RemovePermanent(int pid)
		{
			battleData.selectablePermanentList.RemoveAll((a)=>a.pid == pid);
		}

		/// <summary>
		/// Example: the first call with an unprocessed param sets preExecMain and runs the phase.
		/// Later calls then return at once, until an opponent's StartTurn clears the flag.
		/// </summary>
		public void DelayedExecMain(ServerToClientParam param)
		{
			if(preExecMain){
				return;
			}
			if(param.processed){
				return;
			}
			if(!isTutorial){
				preExecMain = true;
			}
			ExecMainPhase(param);
		}

		private void ExecMainPhase(ServerToClientParam param){
			// Marked first, so DelayedExecMain skips this param if it is passed in again.
			param.processed = true;

			stage.ShowHeaderFooter();

			((UnityEngine.Component)stage.widgets.yourHands).SendMessage("ResetInActiveCard",UnityEngine.SendMessageOptions.DontRequireReceiver);

			// マリガンフェーズの場合はマリガンパネルを表示する
			if(stage.bui.selectTiming == SelectTimingType.Mulligan){
				widgets.mulliganPanel.Show(true);
			}

			// 処理内で選択候補と行動候補が変わるため先に切替え
			battleData.playableCardList = param.cardList;

			// 選択状態を解除して通常のメインフェーズへ移行する
			stage.CancelSelectModeAndToMainPhase();

			stage.DrawnTutorialControl(param.tutorialInfo);
		}

		public void ExecSelectPhase(ServerToClientParam param){
			bool isShowAbilityPanel = true;

			stage.DrawnTutorialControl(param.tutorialInfo);
			
			// The ids are stored before the switch because the Spell branch looks the card up by
			// selectWorker.dcid.
			stage.bui.selectWorker.dcid = param.dcid;
			stage.bui.selectWorker.pid = param.pid;
			
			switch ((ActionType)param.actionType)
			{
				case ActionType.Ability :
					// ターゲットを取る必要がある特殊効果
					stage.bui.selectTiming = SelectTimingType.SelectPhase;
					stage.widgets.yourHands.DisplaceHandPosition(false);
					break;
				case ActionType.Action :
					// ターゲットを取って攻撃
					stage.bui.selectTiming = SelectTimingType.Main;
					stage.bui.selectSubTiming = SelectTimingType.Sub_SelectAttack;
					break;
				case ActionType.Discard :
					// ターゲットを取ってマナ注入
					stage.bui.selectTiming = SelectTimingType.SelectPhase;
					stage.bui.selectSubTiming = SelectTimingType.Sub_Discard;
					break;
				case ActionType.Spell :
					// ターゲットを取って効果発動
					DrawCardInfo drawCard = battleData.selectableCardList.Find((a)=>a.dcid == stage.bui.selectWorker.dcid);
					// A spell that needs no target is played at once with SendCardPlay(0), and no
					// ability panel is shown.
					if(MonoBehaviourSingleton<LocalMasterManager>.Instance.GetSpellType(drawCard.mid) != SpellType.AbilityWithoutTargetSelect){ //ターゲットを自ら選択するカード
						stage.bui.selectTiming = SelectTimingType.PlayCard;
						stage.widgets.yourHands.DisplaceHandPosition(false);
					}else{
						stage.bui.SendCardPlay(0);
						isShowAbilityPanel = false;
					}
					break;
				default :
					// Unknown action types only log an error and leave the selection timing
					// unchanged.
					isShowAbilityPanel = false;
					Debug.LogError("Invalid action type.");
					break;
			}
			// Reached with the panel enabled only for Ability, Action and spells that need a
			// target.
			if(isShowAbilityPanel){
				stage.bui.selectWorker.SelectAtSelectPhase(param);//手札/場持続をハイライト表示
				stage.widgets.abilityPanel.Show(param.pid, param.abilityList);
			}
		}

		private void UpdateTimeBoard(bool clearDiff = false)
		{
			// clearDiff also resets the board's difference display. UpdateData always passes true.
			widgets.timeBoard.SetRemainTime(battleData.remainTurnTime);
			if(clearDiff){
				widgets.timeBoard.ResetDiffTime();
			}
		}
		
		/// <summary>
		/// Some listed headers, such as Attack and ManaPool, have no branch in UpdateData, so for
		/// them only the timer changes.
		/// </summary>
		private	bool IsUpdateTimeBoard(int header){
			if(header == ServerToClientHeader.Init
			|| header == ServerToClientHeader.Draw
			|| header == ServerToClientHeader.Discard
			|| header == ServerToClientHeader.UpdateParam
			|| header == ServerToClientHeader.ManaPool
			|| header == ServerToClientHeader.PutPermanent
			|| header == ServerToClientHeader.DestroyPermanent
			|| header == ServerToClientHeader.Attack
			|| header == ServerToClientHeader.PlaySpell
			|| header == ServerToClientHeader.PlayAbility
			|| header == ServerToClientHeader.Direct
			|| header == ServerToClientHeader.Finish
			|| header == ServerToClientHeader.HandsToLibrary
			|| header == ServerToClientHeader.SpecialCard
			|| header == ServerToClientHeader.AddGraveyard
			|| header == ServerToClientHeader.RemoveGraveyard
			|| header == ServerToClientHeader.UpdateManaCost
			|| header == ServerToClientHeader.StartTurn
			|| header == ServerToClientHeader.MulliganPhase
			|| header == ServerToClientHeader.MainPhase
			|| header == ServerToClientHeader.SelectPhase
			){
				return true;
			}
			return false;
		}
	}
}
