/*
 * Routes player input on the battle screen to handlers chosen by the current selection timing.
 * Inputs include presses, clicks, holds and drags on hand cards, permanents, the ground, the
 * mirror and position slots. Completed choices become ClientToServerParam messages sent through
 * scene.Send. BattleUIController holds the selection state: timing, the playing card, the selected
 * permanent, and the target and cost lists. It passes per-timing click handling to
 * BattleUISelector and selection bookkeeping to SelectWorker, and both are built on the same
 * scene. The selector reads and writes the controller's state through scene.bui. While
 * tutorialFlag is 1, gate methods drop input that does not match the current tutorial target.
 * BlackWallEvent raises static events on click, enable and disable.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;


namespace Zallezo
{
	public class BattleUIController  {
		
				/// <summary>
				/// Shared scene; widgets is cached from it in the constructor, and the selector and
				/// worker are created once against the same scene.
				/// </summary>
				public BattleStage scene;
				 public BattleStage.Widgets widgets;
				 public BattleUISelector selector;
				 public SelectWorker selectWorker;
	
				/// <summary>
				/// Set by ClickCardOnMain to the hand card sent for SpellCheck. ClickCardOnSelect
				/// compares against it to switch or cancel, and turn end sends it a ReturnToHand
				/// message.
				/// </summary>
				[HideInInspector]
				 public DrawnCard playingCard;
				/// <summary>
				/// Set by ClickPermanentOnMain after a MoveCheck is sent, then read by
				/// SendMoveCreature and by the selector's attack and guard handling.
				/// </summary>
				[HideInInspector]
				 public DrawnPermanent selectedPermanent;
				[HideInInspector]
				 public CardAbilityInfo selectedAbility;
				[HideInInspector]
				 public CardAbilityInfo selectedAddAbility;
				[HideInInspector]
				 public int payAddCost = 0;

	
				 /// <summary>
				 /// selectTiming picks the top-level route for every click; selectSubTiming refines
				 /// it within Main and SelectPhase. While both are None, card clicks fall through
				 /// every branch.
				 /// </summary>
				 public int selectTiming = SelectTimingType.None;
				 public int selectSubTiming = SelectTimingType.None;
	
				[HideInInspector]
				 public List<TargetInfo> targetInfoList = new List<TargetInfo>();
				[HideInInspector]
				 public List<CostInfo> costInfoList = new List<CostInfo>();
	
				 public BattleUIController( BattleStage scene ){
			this.scene = scene;
			widgets = this.scene.widgets;
			selector = new BattleUISelector( this.scene );
			selectWorker = new SelectWorker( this.scene );
		}
	
		
				 /// <summary>
				 /// The library panel is hidden on every card event, even ones that are later
				 /// ignored. A click's handler is chosen by timing: mulligan toggles selection,
				 /// Main starts a play, and PlayCard or SelectPhase go through the select path. In
				 /// SelectPhase the Sub_Discard sub-timing instead hands the card to the discard
				 /// panel.
				 /// </summary>
				 public void OnMouseActionOnCard( DrawnCardEventArgs e ){
			widgets.ssWidgets.libraryPanel.HidePanel ();
			// Spectators still let FinishInit through so that scene initialization can complete
			// for them.
			if( scene.binfo.isSpectator && e.type != DrawnCardEventType.FinishInit ) return;
			if( scene.isFinish ) return;
	
			switch( e.type ){
			case DrawnCardEventType.FinishInit:
				if( !scene.isDoneInit ) scene.DoneInit();
				break;
			case DrawnCardEventType.Click:
				// A true result means the tutorial swallowed the click and no timing handler runs.
				if(TutorialDecisionCard(e)){break;}
				
				if( selectTiming == SelectTimingType.Mulligan ){
					selector.ClickCardOnMulligan(e);
				}
				
				else if( selectTiming == SelectTimingType.Main ){
					selector.ClickCardOnMain(e);
				}
				
				else if( selectTiming == SelectTimingType.PlayCard ){
					selector.ClickCardOnSelect(e);
				}
				
				else if( selectTiming == SelectTimingType.SelectPhase && selectSubTiming != SelectTimingType.Sub_Discard ){
					selector.ClickCardOnSelect(e);
				}
				else if( selectTiming == SelectTimingType.SelectPhase && selectSubTiming == SelectTimingType.Sub_Discard){
					scene.widgets.ssWidgets.discardPanel.OnClickCard(e.data as DrawnCard);
				}
				break;
			// Hold and TouchUp are accepted but have no effect on hand cards.
			case DrawnCardEventType.Hold:
				break;
			// Press focuses the card and shows its info. DragOver behaves like Press and DragOut
			// like Release, so dragging across cards swaps the info shown.
			case DrawnCardEventType.Press:
				scene.SetFocus( 1, (e.data as DrawnCard).dcid );
				TutorialLongTap();
				selector.PressCard(e);
				break;
			case DrawnCardEventType.Release:
				selector.ReleaseCard(e);
				break;
			case DrawnCardEventType.DragOver:
				scene.SetFocus( 1, (e.data as DrawnCard).dcid );
				selector.PressCard(e);
				break;
			case DrawnCardEventType.DragOut:
				selector.ReleaseCard(e);
				break;
			case DrawnCardEventType.TouchUp:
				break;
			}
	    }
		
		// チュートリアルでlongtapが必要な場合
		float longTapTime = 0f;
		/// <summary>
		/// Runs only when the tutorial is active and its first pending step asks for a long tap. It
		/// stores the press time for TutorialDecisionCard and shows the long-tap label.
		/// </summary>
		void TutorialLongTap()
		{
			if(scene.binfo.tutorialFlag != 1){return;}
			if(scene.widgets.currentTutorialInfoList.Count == 0){return;}
			if(scene.widgets.currentTutorialInfoList[0].longtapFlag != 1){return;}
			longTapTime = 0;
			longTapTime = Time.time;
			if(scene != null){scene.TutorialLongTapExitLabel(true);}
		}
		 bool isTutorialFlagLongTapFlag = false;
		/// <summary>
		/// Returns true to block a card click. In the tutorial, any card other than the target
		/// (targetType 1 with a matching dcid) is blocked. The target card is also blocked when no
		/// steps are pending, or when the first step wants a long tap and under 1 second has passed
		/// since the press. Example: press at 10.0 and click at 10.4 gives 0.4 &lt; 1.0, so the
		/// click is blocked and the label call gets false; a click at 11.2 passes.
		/// </summary>
		bool TutorialDecisionCard(DrawnCardEventArgs e)
		{
			if(scene.binfo.tutorialFlag == 1)
			{
				if(scene._tutorialInfo.targetValue != (e.data as DrawnCard).dcid
					|| scene._tutorialInfo.targetType != 1)
				{
					return true;
				}
			}
			if(scene.binfo.tutorialFlag == 1 
					&& scene._tutorialInfo.targetValue == (e.data as DrawnCard).dcid
					&& scene._tutorialInfo.targetType == 1)
			{
				if(scene.widgets.currentTutorialInfoList == null
					|| scene.widgets.currentTutorialInfoList.Count < 1)
				{
					return true;
				}
				if(scene.widgets.currentTutorialInfoList[0].longtapFlag == 1
					&& Time.time - longTapTime < 1.0f)
				{
					if(scene != null){scene.TutorialLongTapExitLabel(false);}
					return true;
				}
			}
			return false;
		}


		
				 /// <summary>
				 /// Events on mirror permanents are ignored unless orbit is enabled. Clicks are
				 /// routed by timing: Main with no sub-timing starts an action, Main with
				 /// Sub_SelectAttack picks an attack or guard target, and SelectPhase and PlayCard
				 /// both go to the select worker. Press and Release only act on creatures and
				 /// mirrors.
				 /// </summary>
				 public void OnMouseActionOnPermanent( DrawnCardEventArgs e ){
			widgets.ssWidgets.libraryPanel.HidePanel ();
			if( scene.binfo.isSpectator ) return;
			if( scene.isFinish ) return;
			//ミラー化
			DrawnPermanent dp = e.data as DrawnPermanent;
			if( dp.permanentType == PermanentType.Mirror && !scene.isEnabledOrbit ){
				return;//ミラー化されてなかったら何もしない
			}
			
			if(e.type == DrawnCardEventType.Click)
			{
				if(TutorialDecisionPermanent(e,dp)){return;}
				// チュートリアル矢印が表示中だったら削除
				if(scene.binfo.tutorialFlag == 1){MonoBehaviourSingleton<TutorialController>.Instance.ArrowActiveChange(false);}
				
								if( selectTiming == SelectTimingType.Main ){
					if( selectSubTiming == SelectTimingType.None ){
						selector.ClickPermanentOnMain(e);
					}else if( selectSubTiming == SelectTimingType.Sub_SelectAttack) {
						scene.SetFocus( 0, dp.pid );
						selector.ClickPermanentOnSelectAttack(e);
					}
				}
				else if( selectTiming == SelectTimingType.SelectPhase ){
					selector.ClickPermanentOnSelectPhase(e);
				}
				else if( selectTiming == SelectTimingType.PlayCard ){
					selector.ClickPermanentOnSelectPhase(e);
				}
				
			}
			else if( e.type == DrawnCardEventType.Hold ){
				// Hold only acts on your own mirror, where it opens the radio chat; every other
				// permanent is ignored.
				if( dp.permanentType != PermanentType.Mirror || dp.side != scene.util.y_side ){
				}else{
					scene.ShowRadioChat();
				}
			}else if( e.type == DrawnCardEventType.Press ){
				if( dp.permanentType == PermanentType.Creature || dp.permanentType == PermanentType.Mirror ){
					scene.SetFocus( 0, dp.pid );
					selector.PressCreature(e);
				}
			}else if( e.type == DrawnCardEventType.Release ){
				if( dp.permanentType == PermanentType.Creature || dp.permanentType == PermanentType.Mirror ){
					selector.ReleaseCreature(e);
				}
			}else if( e.type == DrawnCardEventType.FinishAbilityEffect ){
				selector.FinishAbilityEffect(e);
			}
	    }
		/// <summary>
		/// Returns true to block, and the outcome depends on how many tutorial steps are pending.
		/// With more than one, a long-tap target lets Hold through after showing its info, while
		/// other events are blocked. A Click on a plain target consumes the first step and runs
		/// attack selection here, returning true so the normal route is skipped. Non-targets are
		/// blocked. With exactly one step, non-targets and any click while tutorialAbilityId is
		/// nonzero are blocked. A null or empty list blocks everything.
		/// </summary>
		bool TutorialDecisionPermanent(DrawnCardEventArgs e, DrawnPermanent dp)
		{
			if(scene.binfo.tutorialFlag == 1)
			{
				if(scene.widgets.currentTutorialInfoList != null
					&& scene.widgets.currentTutorialInfoList.Count > 1) 
				{
					// 2つ目以降に続くlongtapFlagありのクリック可能Permanentのとき
					// ただし、Holdのときは通す
					if(scene.widgets.currentTutorialInfoList[0].longtapFlag == 1
						&& scene._tutorialInfo.targetType == 1
						&& scene._tutorialInfo.targetValue == dp.dcid)
					{
						if(e.type == DrawnCardEventType.Hold){selector.PressCreature(e);}
						else{return true;}
					}
					// 2つ目以降のクリック可能Permanentのとき
					else if(e.type == DrawnCardEventType.Click
						&& scene._tutorialInfo.targetType == 1
						&& scene._tutorialInfo.targetValue == dp.dcid)
					{
						// Removing the head step before redrawing moves the tutorial display on to
						// the next step.
						scene.widgets.currentTutorialInfoList.Remove(scene.widgets.currentTutorialInfoList[0]);
						scene.DrawnTutorialControl(scene.widgets.currentTutorialInfoList);
						selector.ClickPermanentOnSelectAttack(e);
						return true;
					}
					else if(scene._tutorialInfo.targetType != 1
						|| scene._tutorialInfo.targetValue != dp.dcid)
					{
						return true;
					}
				}
				// 1つ目のときは違うときははじく
				else if(scene.widgets.currentTutorialInfoList != null
					&& scene.widgets.currentTutorialInfoList.Count== 1)
				{
					if(scene._tutorialInfo.targetType != 1
						|| scene._tutorialInfo.targetValue != dp.dcid)
					{
						return true;
					}
					if(scene.widgets.tutorialAbilityId != 0)
					{
						return true;
					} 
				}
				else{return true;}
			}
			return false;
		}

		
				 /// <summary>
				 /// Ground clicks are ignored during the tutorial. In attack selection they cancel
				 /// back to the main phase. In SelectPhase or PlayCard they cancel only when the
				 /// worker says the selection is cancelable.
				 /// </summary>
				 public void OnClickGround(){
			if(scene.binfo.tutorialFlag == 1){return;}
			widgets.ssWidgets.libraryPanel.HidePanel ();
			// チュートリアル矢印が表示中だったら削除
			if(scene.binfo.tutorialFlag == 1){MonoBehaviourSingleton<TutorialController>.Instance.ArrowActiveChange(false);}
			
						if( selectTiming == SelectTimingType.Main){
				if( selectSubTiming == SelectTimingType.Sub_SelectAttack ){
					selector.ClickGroundOnSelectAttack();
				}
				
			}else if( selectTiming == SelectTimingType.SelectPhase ){
				selector.ClickGroundOnSelectPhase();
			}
			else if( selectTiming == SelectTimingType.PlayCard ){
				selector.ClickGroundOnSelectPhase();
			}
		}
		
			 /// <summary>
			 /// Ignored during the tutorial; the selector then toggles the library panel only when
			 /// orbit is enabled.
			 /// </summary>
			 public void OnClickMirror(){
			if(scene.binfo.tutorialFlag == 1){return;}
			selector.ClickMirror();
	    }
		
				 /// <summary>
				 /// Passing nulls closes the card info display.
				 /// </summary>
				 public void OnClickDetailPanel(){
			scene.ShowCardInfo( null, null, false ,null);
		}

				 /// <summary>
				 /// Acts only during mulligan. Timing is reset before sending, so a second confirm
				 /// does nothing. Every selected hand card is added by dcid, and if none are
				 /// selected, a Mulligan with an empty list is sent.
				 /// </summary>
				 public void OnClickConfirm(){
			
			if( selectTiming == SelectTimingType.Mulligan ){
				selectTiming = SelectTimingType.None;
				widgets.systemMessage.text = string.Empty;			
				var param = new ClientToServerParam( ClientToServerHeader.Mulligan );
				foreach( var h in scene.you.hands ){
					if( h.IsSelected ){
						param.cardList.Add( new DrawCardInfo( CardAttributeType.Card, h.dcid, 0, 0 ) );
					}
				}
				Send( param );
			}
		}
		
				 /// <summary>
				 /// Clears selectTiming so later clicks route nowhere. A pending played card is
				 /// told to return to hand, and DontRequireReceiver avoids an error if nothing
				 /// handles it. The current turn number goes with the message.
				 /// </summary>
				 public void OnClickTurnEnd(){
			widgets.ssWidgets.libraryPanel.HidePanel ();
			selectTiming = SelectTimingType.None;
			var param = new ClientToServerParam( ClientToServerHeader.TurnEnd );
			
			if(playingCard != null){playingCard.SendMessage ("ReturnToHand", SendMessageOptions.DontRequireReceiver);}
			param.turn = scene.turn;
			Send( param );
			widgets.timeBoard.ToggleLight(false);
		}
		
				 /// <summary>
				 /// Filters your permanents down to creatures only.
				 /// </summary>
				 List<DrawnPermanent> GetListCreature(){
			return scene.you.permanents.FindAll(x => x.permanentType == PermanentType.Creature );
		}

		
				 /// <summary>
				 /// In SelectPhase, the worker's chosen cards and positions go out as one Select
				 /// message. In PlayCard, the first chosen position is used to play the card. With
				 /// no position chosen, the worker tries to cancel instead.
				 /// </summary>
				 public void CardSelectConfirm(){
			if( selectTiming == SelectTimingType.SelectPhase ){
				selectTiming = SelectTimingType.None;
				var param = new ClientToServerParam( ClientToServerHeader.Select );
				param.cardList = selectWorker.selectedCardList;
				param.positionList = selectWorker.selectedPositionList;
				Send( param );
			}
			//このままではスペルの選択では使われない
			else if( selectTiming == SelectTimingType.PlayCard ){
				if(selectWorker.selectedPositionList.Count > 0){
					SendCardPlay(selectWorker.selectedPositionList[0].position);
				}else{
					selectWorker.TryCancelSelect();
				}
			}
		}
		
				 /// <summary>
				 /// Builds a Spell message from the worker's dcid and pid, every target collected
				 /// so far, and the given flat position, which defaults to 0.
				 /// </summary>
				 public void SendCardPlay( int position = 0 ){
			var param = new ClientToServerParam( ClientToServerHeader.Spell );
			param.dcid = selectWorker.dcid;
			param.pid = selectWorker.pid;
			param.targetInfoList.AddRange( targetInfoList );
			param.position = position;
			Send( param );
	    }
		
				 /// <summary>
				 /// Sends nothing when no permanent is selected; otherwise it asks to move that
				 /// permanent to the flat position.
				 /// </summary>
				 public void SendMoveCreature( int position = 0 ){
			if( scene.bui.selectedPermanent != null ){
				var param = new ClientToServerParam( ClientToServerHeader.MoveCreature );
				param.position = position;
				param.pid = scene.bui.selectedPermanent.pid;
				Send( param );
			}
		}
		
				 /// <summary>
				 /// During the tutorial the ability is only sent when the current step's targetType
				 /// is 4.
				 /// </summary>
				 public void SendAbilityPlay( int pid, int abilityId ){
			// チュートリアルでtargetType==4の時以外送らない
			if(scene.binfo.tutorialFlag == 1)
			{
				if(scene._tutorialInfo.targetType != 4){return;}
				// チュートリアル矢印が表示中だったら削除
				MonoBehaviourSingleton<TutorialController>.Instance.ArrowActiveChange(false);
			}
		    var param = new ClientToServerParam( ClientToServerHeader.ActivatedAbility );
		    param.pid = pid;
		    param.abilityId = abilityId;
		    Send( param );
		}
		
				 /// <summary>
				 /// Shows the opponent's played card in the left detail panel for about 3.5
				 /// seconds. It skips your own plays, mid 0, an unknown card, or a visible centre
				 /// or right panel. The panel is moved to (-519, 50) each time. Cancelling that
				 /// object's tweens first restarts the timing for a new card. After 3 seconds, a
				 /// further 0.5 second delay runs FinishPlayCard to close it.
				 /// </summary>
				 public void PlayDirectPlayCard( int mid, bool isYours ){
			//自分の場合は効果発動前のカード選択なので対象外
			if(isYours || mid==0){return;}
	
			var CP_L = widgets.ssWidgets.cardDetailPanel_L.gameObject.GetComponent<UIPanel>();
			var CP_C = widgets.ssWidgets.cardDetailPanel_C.gameObject.GetComponent<UIPanel>();
			var CP_R = widgets.ssWidgets.cardDetailPanel_R.gameObject.GetComponent<UIPanel>();
			if(CP_C.alpha > 0 || CP_R.alpha > 0){return;} //他のカウンターと被るのでCPL以外は無視
			var card = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetCard(mid);
			if(card == null || card.mid == 0){return;}
			var newPos = widgets.ssWidgets.cardDetailPanel_L.gameObject.transform.localPosition;
			newPos.x = -519;
			newPos.y = 50;
			widgets.ssWidgets.cardDetailPanel_L.gameObject.transform.localPosition = newPos;
			widgets.ssWidgets.cardDetailPanel_L.Show(card);
			LeanTween.cancel(widgets.ssWidgets.cardDetailPanel_L.gameObject);
			LeanTween.delayedCall(widgets.ssWidgets.cardDetailPanel_L.gameObject,3,()=>{
				LeanTween.delayedCall(0.5f,FinishPlayCard);
			});
		}
		
				 public void FinishPlayCard(){
			widgets.ssWidgets.cardDetailPanel_L.ClosePanel();
		}
		
				 /// <summary>
				 /// Clearing isWaiting lets the scene go on after an ability effect ends.
				 /// </summary>
				 public void FinishAbilityEffect(){
			scene.isWaiting = false;
		}
				 /// <summary>
				 /// Highlights every permanent you control by collecting all their pids into one
				 /// glow call.
				 /// </summary>
				 public void StartCostSelection( DrawnPermanent dp, CardAbilityInfo ability ){
			List<int> pidList = new List<int>();
			foreach (var target in scene.you.permanents){
				pidList.Add(target.pid);
			}
			scene.util.ShowPermanentGlow( pidList );
		}
	
				 /// <summary>
				 /// The alpha tween is reset to its start each time. With fadeout it plays and the
				 /// text fades; without it the message stays at its starting alpha.
				 /// </summary>
				 public void ShowMessage( string msg, bool fadeout = true ){
			widgets.systemMessage.text = msg;
			widgets.systemMessage.GetComponent<TweenAlpha>().ResetToBeginning();
			if( fadeout ){
				widgets.systemMessage.GetComponent<TweenAlpha>().Play();
			}
		}
		
				 public void Send( ClientToServerParam param ){
			scene.Send( param, true );
		}
		
				 /// <summary>
				 /// The confirmation screen is shown only for the Sub_CheckAddAbility sub-timing.
				 /// </summary>
				 public bool IsConfirmAddAbility(){
			//条件選択の時だけ確認画面を出す
			if(selectSubTiming == SelectTimingType.Sub_CheckAddAbility){return true;}
			return false;
		}
		 public bool IsMulligan(){
			return selectTiming == SelectTimingType.Mulligan;
		}
		 public bool IsChangeCreature(){
			return selectSubTiming == SelectTimingType.Sub_ChangeCreature;
		}
		 public bool IsCardMove(){
			return selectSubTiming == SelectTimingType.Sub_CardMove;
		}
				 public bool IsCardEnter(){
			return selectSubTiming == SelectTimingType.Sub_CardEnter;
		}
		
				 public void AddCostInfo(DrawnPermanent dp){
			CostInfo addInfo = new CostInfo();
			addInfo.val = dp.pid;
			costInfoList.Add(addInfo);
		}

				 public void AddCostInfo(DrawnCard dc){
			CostInfo addInfo = new CostInfo();
			addInfo.val = dc.dcid;
			costInfoList.Add(addInfo);
		}
		 /// <summary>
		 /// Starts as a Creature target with the pid, then picks the type from the permanent type.
		 /// A mirror becomes a Player target, and any other type keeps Creature.
		 /// </summary>
		 public void AddTargetInfo( DrawnPermanent dp ){
			var t = new TargetInfo( TargetBeingType.Creature, dp.pid );
			if( dp.permanentType == PermanentType.Mirror ){
				t.targetType = TargetBeingType.Player;
			}else if( dp.permanentType == PermanentType.Creature ){
				t.targetType = TargetBeingType.Creature;
			}else if( dp.permanentType == PermanentType.Enchant ){
				t.targetType = TargetBeingType.Enchant;
			}
			targetInfoList.Add( t );
	    }
				 /// <summary>
				 /// Only targetId is set, to the card's dcid; the other fields keep TargetInfo's
				 /// defaults.
				 /// </summary>
				 public void AddTargetInfo( DrawnCard dc ){
			var t = new TargetInfo();
			t.targetId = dc.dcid; 
			targetInfoList.Add( t );
	    }
	
	
		public int changePid = 0;
		/* Position スロットの処理切り替え */
				 public void OnClickPositionSlot( PlaceMarker marker ){
			if(selectSubTiming != SelectTimingType.Sub_ChoosePostion
				&& selectSubTiming != SelectTimingType.Sub_SelectAttack
             	&& selectTiming != SelectTimingType.SelectPhase
			    && selectTiming != SelectTimingType.PlayCard){
				return;
			}
			int pos=0;
			if(int.TryParse(marker.gameObject.name,  out pos)){
				int side = pos / 10;
				if(side != scene.you.side && selectTiming != SelectTimingType.SelectPhase){
					return;
				}
				pos = pos % 10;
				if(selectTiming == SelectTimingType.SelectPhase){
					// TUTORIAL
					if(scene.binfo.tutorialFlag == 1
						&& scene.widgets.tutorialTargetPosition != pos+(side-1)*6)
					{	return; }
					selectWorker.OnClickPositionSlot( pos+(side-1)*6 );
				}else{
					// TUTORIAL
					if(scene.binfo.tutorialFlag == 1
						&& scene.widgets.tutorialTargetPosition != pos+(scene.you.side-1)*6)
					{
						return;
					}
					// With Sub_SelectAttack the slot moves the selected creature. With
					// Sub_ChoosePostion, or in PlayCard, it plays the card there.
					if(selectSubTiming == SelectTimingType.Sub_SelectAttack){
						if(scene.binfo.tutorialFlag == 1)
						{MonoBehaviourSingleton<TutorialController>.Instance.ArrowActiveChange(false);}
						SendMoveCreature(pos+(scene.you.side-1)*6);
					}else if(selectSubTiming == SelectTimingType.Sub_ChoosePostion){
						if(scene.binfo.tutorialFlag == 1)
						{MonoBehaviourSingleton<TutorialController>.Instance.ArrowActiveChange(false);}
						SendCardPlay(pos+(scene.you.side-1)*6);
					}
		    // CreatureSummoning
					else if(selectTiming == SelectTimingType.PlayCard){
						if(scene.binfo.tutorialFlag == 1)
						{MonoBehaviourSingleton<TutorialController>.Instance.ArrowActiveChange(false);}
						SendCardPlay(pos+(scene.you.side-1)*6);
					}
				}
			}
		}
	}

		// プレイヤーがクリックした可能性のあるイベント
	    public class BattleUISelector {
				 public BattleStage scene;
				 public BattleStage.Widgets widgets;
		 /// <summary>
		 /// No copy is kept here; both reads go through the controller and scene each time.
		 /// </summary>
		 public Zallezo.DrawnPermanent selectedPermanent{
			get{
				return scene.bui.selectedPermanent;
			}
		}

				 public Zallezo.BattleStageData battleData{
			get{
				return scene.battleData;
			}
		}
				 public BattleUISelector(BattleStage scene){
			this.scene = scene;
			widgets = this.scene.widgets ;
		}
	
		
					 /// <summary>
					 /// Flips the card's selection flag and plays the select or deselect sound.
					 /// OnClickConfirm later gathers the selected cards.
					 /// </summary>
					 public void ClickCardOnMulligan(DrawnCardEventArgs e){
				(e.data as DrawnCard).IsSelected = ! (e.data as DrawnCard).IsSelected;
				if((e.data as DrawnCard).IsSelected){
					MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLB02_Gem_Select, SePlayType.Once);
				}else{
					MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLB03_Gem_DeSelect, SePlayType.Once);
				}
			}
		
					 /// <summary>
					 /// Cards the battle data marks unclickable are ignored. playingCard is
					 /// recorded before SpellCheck is sent, so later clicks know which card is
					 /// being played.
					 /// </summary>
					 public void ClickCardOnMain(DrawnCardEventArgs e){
				var dc = e.data as DrawnCard;
				if( !battleData.CheckClickable( dc ) ){
					return;
				}
				var tefuda = dc.GetComponent<TefudaCardBehavior>();
					scene.widgets.yourHands.MakeEffect(dc.transform);
				//フォーカスを効果発動するものに変更
				scene.bui.playingCard = dc;
				var c = new ClientToServerParam( ClientToServerHeader.SpellCheck );
				c.dcid = dc.dcid;
				scene.Send( c, true );
			}
		
					 /// <summary>
					 /// Acts only on hand cards that carry TefudaCardBehavior, and only while the
					 /// selection is cancelable. With more than one tutorial step pending, the head
					 /// step is consumed. Clicking a different card restarts play with it; clicking
					 /// the playing card again cancels back to the main phase.
					 /// </summary>
					 public void ClickCardOnSelect(DrawnCardEventArgs e){
				var card = e.data as DrawnCard;
				var tefuda = card.GetComponent<TefudaCardBehavior>();
				if( tefuda == null ) return;
				if( !scene.bui.selectWorker.isCancelable ) return;
				// TUTORIAL
				if(scene.widgets.currentTutorialInfoList != null && scene.widgets.currentTutorialInfoList.Count > 1
					&& scene.binfo.tutorialFlag == 1)
				{
					scene.widgets.currentTutorialInfoList.Remove(scene.widgets.currentTutorialInfoList[0]);
					scene.DrawnTutorialControl(scene.widgets.currentTutorialInfoList);
				}
				//移動させたもう一度クリック
				if( card != scene.bui.playingCard ){
					ClickCardOnMain(e);
				}
				//本来の場所に移動してもう一度クリックしたらキャンセル
				else{	
						scene.CancelSelectModeAndToMainPhase();
						return;
						
				}
			}
		
					 /// <summary>
					 /// Opponent permanents do nothing. Your creature or mirror must have active
					 /// equal to 1, and then a MoveCheck is sent and the permanent is recorded as
					 /// selected.
					 /// </summary>
					 public void ClickPermanentOnMain(DrawnCardEventArgs e){
				// チュートリアル矢印が表示中だったら削除
				if(scene.binfo.tutorialFlag == 1){MonoBehaviourSingleton<TutorialController>.Instance.ArrowActiveChange(false);}
				var dp = e.data as DrawnPermanent;
				if( !battleData.CheckClickable( dp ) ){
					return;
				}
	
				//相手側ならば何もしない
				if( dp.side != scene.util.y_side ){
					
				}
				//クリーチャーかミラーならば行動を選択
				else{
					if( dp.permanentType == PermanentType.Creature 
					   || dp.permanentType == PermanentType.Mirror 
					   ){
						if( dp.active != 1 ){ 
							return;
						}
						var c = new ClientToServerParam( ClientToServerHeader.MoveCheck );
						c.pid = dp.pid;
						scene.bui.Send( c );
						//セットの前にセットしないと、相手の攻撃が来る可能性
						scene.bui.selectedPermanent = dp;
					}
				}
			}
		
					 /// <summary>
					 /// An unselectable permanent cancels the selection. On your own side, clicking
					 /// the selected one again cancels with a message, while another one gets a
					 /// Guard request. On the opponent's side an Attack is sent: creatures as
					 /// Creature targets and anything else as a Player target, keyed by pid.
					 /// </summary>
					 public void ClickPermanentOnSelectAttack(DrawnCardEventArgs e){
				// チュートリアル矢印が表示中だったら削除
				if(scene.binfo.tutorialFlag == 1){MonoBehaviourSingleton<TutorialController>.Instance.ArrowActiveChange(false);}
				var dp = e.data as DrawnPermanent;
				if( !scene.bui.selectWorker.CheckSelectable(dp) ){
					scene.CancelSelectMode (true,false);
					return;
				}
				if( dp.side == scene.util.y_side ){
					if( selectedPermanent == null )	return;
					if( dp.pid == selectedPermanent.pid ){
						scene.bui.ShowMessage("Selection was canceled." );
						scene.CancelSelectMode (true,false);
						return;
					}else{
						scene.util.HideAllPermanentGlow();
						SendGuardRequest( selectedPermanent.pid, dp.pid );
					}
					return;
				}
		
					var c = new ClientToServerParam( ClientToServerHeader.Attack );
					c.pid = scene.bui.selectedPermanent.pid;
	                var t = c.AddTargetInfo( 0 , 0 );
	                
					if( dp.permanentType == PermanentType.Creature ){
						t.targetType = TargetBeingType.Creature;
					}else{
						t.targetType = TargetBeingType.Player;
					}
		
					t.targetId = dp.pid;
					scene.Send( c, true );
			}
		
					 public void ClickPermanentOnSelectPhase(DrawnCardEventArgs e){
				scene.bui.selectWorker.OnMouseOnCard( e );
			}
		
					 public void ClickGroundOnSelectAttack(){
				scene.CancelSelectModeAndToMainPhase();
			}
		
					 public void ClickGroundOnSelectPhase(){
				if( !scene.bui.selectWorker.isCancelable ) return;
				scene.CancelSelectModeAndToMainPhase();
			}

					 /// <summary>
					 /// The library panel is given the remaining library count and toggled only
					 /// when orbit is enabled.
					 /// </summary>
					 public void ClickMirror(){
				if(!scene.isEnabledOrbit){
					return;
				}
				widgets.ssWidgets.libraryPanel.ToggleVisible(battleData.remainLibraryNum);
			}
		
					 public void HoldCard(DrawnCardEventArgs e){
				scene.ShowCardInfo( (e.data as DrawnCard).cardInfo, null, false, e.data as DrawnCard);
			}
					 /// <summary>
					 /// Press and Hold show the same info for a hand card; Release clears it.
					 /// </summary>
					 public void PressCard(DrawnCardEventArgs e){
				scene.ShowCardInfo( (e.data as DrawnCard).cardInfo, null, false, e.data as DrawnCard);
			}
					 public void ReleaseCard(DrawnCardEventArgs e){
				scene.ShowCardInfo( null, null, false, null);
			}
		
					 /// <summary>
					 /// Creatures show card info with their current parameters, and champions show
					 /// champion info; any other type shows nothing.
					 /// </summary>
					 public void HoldCreature(DrawnCardEventArgs e){
				if( (e.data as DrawnCreature) != null ){
					scene.ShowCardInfo( (e.data as DrawnCreature).cardInfo, (e.data as DrawnCreature).currentParam, false, null );
				}else if(  (e.data as DrawnChampion) != null ){
					scene.ShowChampionInfo((e.data as DrawnChampion).championInfo,(e.data as DrawnChampion).currentParam, false );
				}
			}

					 /// <summary>
					 /// Besides the info display, the pressed permanent gets the selected material,
					 /// which ReleaseCreature removes.
					 /// </summary>
					 public void PressCreature(DrawnCardEventArgs e){
	            if( (e.data as DrawnCreature) != null ){
	                scene.ShowCardInfo( (e.data as DrawnCreature).cardInfo, (e.data as DrawnCreature).currentParam, false, null );
				}else if(  (e.data as DrawnChampion) != null ){
					scene.ShowChampionInfo((e.data as DrawnChampion).championInfo,(e.data as DrawnChampion).currentParam, false );
				}
				if( e.data as DrawnPermanent ){
					scene.stage3D.SetSelectedMaterial(e.data as DrawnPermanent );
				}
			}
					 public void PressCreatureOnMain(DrawnCardEventArgs e){
			}
					 public void PressCreatureOnSelectAttack(DrawnCardEventArgs e){
			}
					 public void PressCreatureOnSelectPhase(DrawnCardEventArgs e){
			}
					 public void ReleaseCreature(DrawnCardEventArgs e){
				scene.ShowCardInfo( null, null, false ,null);
				if( e.data as DrawnPermanent ){
					scene.stage3D.matCtrl.RemoveSelectedMaterials ();
				}
			}
					 public void HoldEnchant(DrawnCardEventArgs e){
				//ホールドで出そうとすると時はカードと同じ
				scene.ShowCardInfo( (e.data as DrawnEnchant).cardInfo, null, false, null );
	            
			}
					 /// <summary>
					 /// For an enchant, the scene's effect finish is delayed by 0.2 seconds; for
					 /// any other permanent, the controller clears the waiting flag at once.
					 /// </summary>
					 public void FinishAbilityEffect(DrawnCardEventArgs e){
				var dp = e.data as DrawnPermanent;
				if( dp.permanentType == PermanentType.Enchant ){
					LeanTween.delayedCall( 0.2f, scene.FinishAbilityEffect );
				}else{
					scene.bui.FinishAbilityEffect();
				}
			}

				 /// <summary>
				 /// Sends a Guard message naming the guarding pid, with the target's pid in a
				 /// target created by AddTargetInfo(0, 0).
				 /// </summary>
				 void SendGuardRequest( int pid, int targetPid ){
			var c = new ClientToServerParam( ClientToServerHeader.Guard );
			c.pid = pid;
			var t = c.AddTargetInfo( 0 , 0 );
			t.targetId = targetPid;
			scene.Send( c, true );
		}
		
	}
	
	
	
	/// <summary>
	/// The events are static, so every instance raises the same events to every subscriber. Each
	/// raiser checks for null, so firing with no subscribers does nothing. OnEnable and OnDisable
	/// are Unity callbacks for enabling and disabling the component.
	/// </summary>
	public class BlackWallEvent : BoxFloorEvent {
		 public delegate void EventClick();
		 public delegate void OnEnableWall();
		 public delegate void OnDisableWall();

		// 이벤트 결합
		public static event EventClick onClick;
		public static event OnEnableWall onEnableWall;
		public static event OnDisableWall onDisableWall;

				 void OnClick() { if (onClick!=null) onClick();}
				 void OnEnable() { if (onEnableWall!=null) onEnableWall();}
				 void OnDisable() { if (onDisableWall!=null) onDisableWall();}
	}
}
