/*
 * Applies each message from the battle server to the client battle scene. ReflectData branches on
 * the message header and updates the shared BattleStageData for both players: hands, permanents,
 * enchantments, mana and life. It also creates or removes the matching 3D objects and widgets and
 * starts tweened animations. Each call advances scene.paramIndex. A branch that sets the local
 * isWaiting flag takes over releasing the scene's wait, often in a LeanTween callback holding that
 * index; otherwise the wait is released at the end of the call. The Init and BoardInfo branches
 * set the sides and create the champions, which the other branches read through you, opponent,
 * y_side and o_side.
 */
using System.Collections.Generic;
using UnityEngine;
using Zallezo;
using Zallezo.ProtocolService;

namespace Zallezo {

	/// <summary>
	/// Caches the scene's widgets and util at construction, so the scene must already hold them
	/// when this object is created.
	/// </summary>
	public class ReceiveParamReflector {

		public BattleStage scene;

		/// <summary>
		/// Holds the reference taken in the constructor; if the scene later assigns a new widgets
		/// object, this field still points at the old one.
		/// </summary>
		public BattleStage.Widgets widgets;

		public BattleStageUtil util;

		/// <summary>
		/// Header of the most recent message passed to ReflectData, stored before any branch runs.
		/// </summary>
		public int currentHeader = 0;

		private bool isWin = false;

		private int rating;

		private bool isSpectator;

		/// <summary>
		/// Rebuilt at the start of each ReflectData call and appended to by some branches. For
		/// example, header 3, parent sequence 7, forced, with one card of side 1, dcid 12, mid 40
		/// gives "[ h:3 seq:7 F ][s:1 d:12 m:40]".
		/// </summary>
		public string debugmsg = string.Empty;

		/// <summary>
		/// isSpec defaults to false and only sets the private isSpectator field.
		/// </summary>
		public ReceiveParamReflector(BattleStage scene , bool isSpec = false) {
			this.scene = scene;
			this.widgets = this.scene.widgets;
			this.util = this.scene.util;
			isSpectator = isSpec;
		}

		/// <summary>
		/// Read through battleData on every access, so it reflects the side assigned by the Init
		/// branch.
		/// </summary>
		public int y_side { get { return this.you.side; } }

		public int o_side { get { return this.opponent.side; } }

		public BattleStageData battleData { get { return scene.battleData; } }

		public BattleStagePlayer you { get { return scene.battleData.you; } }
		public BattleStagePlayer opponent { get { return scene.battleData.opponent; } }

		public StageController3D stage3D { get { return scene.stage3D; } }

		/// <summary>
		/// Forwards to the scene's own flag; nothing is stored here.
		/// </summary>
		public bool IsWaiting { get { return scene.isWaiting; } set { scene.isWaiting = value; } }

		public bool isMyTurn { get { return battleData.isMyTurn; } }

		/// <summary>
		/// Processes one server message. It records the header and turn, advances the scene's
		/// message index and builds the debug text. It then applies the common library count and
		/// runs the single branch that matches the header. Headers with no branch still advance the
		/// index and release the wait.
		/// </summary>
		public void ReflectData (ServerToClientParam param) {
			// Set by any branch that leaves releasing the wait to a delayed callback or to other
			// scene code; if it is still false at the end, the wait is released at once.
			bool isWaiting = false;

			currentHeader = param.header;
			
			scene.turn = param.turn;
			scene.paramIndex ++;
			// Captured so delayed callbacks pass this message's index to IsWaitingFalse, even
			// after later messages have advanced paramIndex.
			int nowIndex = scene.paramIndex;
			
			debugmsg = "[ h:" + param.header.ToString() + " seq:" + param.parentSeqId;
			if (param.parentForce == 1) debugmsg += " F";
			debugmsg += " ]";

			if (param.cardList != null) {
				foreach (DrawCardInfo item in param.cardList) debugmsg += "[s:" + item.side + " d:" + item.dcid + " m:" + item.mid + "]";
			}
			
			
			
			//common processing
			if (param.isCommon) {
				// The remaining library count is also pushed into the "RemainNum" float of the
				// console mirror animator.
				battleData.remainLibraryNum = param.remainLibraryNum;
				widgets.consoleMirrorAnim.SetFloat("RemainNum", battleData.remainLibraryNum);
			}
			
			if (param.header == ServerToClientHeader.Init) {
				you.side = param.side;
				// Sides are 1 and 2 and the opponent always gets the other one; for example,
				// param.side 2 makes you side 2 and the opponent side 1.
				opponent.side = param.side == 1 ? 2 : 1;
				debugmsg += "yourSide:" + param.side;
				
				// Player data is initialised before the champions are created, and InitChampion
				// then reads the player's side and pid.
				you.InitData(param.GetPlayerBySide(you.side));
				opponent.InitData(param.GetPlayerBySide(opponent.side));
				
				you.champion = this.stage3D.CreateYourChampion();
				opponent.champion = this.stage3D.CreateOpponentChampion();
				
				InitChampion(you, param.GetPlayerBySide(you.side));
				InitChampion(opponent, param.GetPlayerBySide(opponent.side));

				battleData.turnTime = param.turnTime;
				widgets.timeBoard.StartBattle(false);
				widgets.timeBoard.SetTurnTime(battleData.turnTime);
				
				// Side 1 moves first, so this flag is true only when you are side 1.
				bool myTurnFirst = y_side == 1;
				
				string oppName = string.Empty;

				// In practice battles the label shows the opponent champion's name and oppName
				// stays empty, so opponent.name becomes empty. Otherwise players[0] is taken as
				// side 1 and players[1] as side 2.
				if(ApplicationModel.Instance.battleInfo.battle_type == BattleType.Practice){
					this.scene.widgets.ssWidgets.OpponentNameLabel.text = opponent.champion.championInfo.name;
				}else{
					if (opponent.side == 1) {
						oppName = param.players[0].name;
						this.scene.widgets.ssWidgets.OpponentNameLabel.text = param.players[0].name;
					} else {
						oppName = param.players[1].name;
						this.scene.widgets.ssWidgets.OpponentNameLabel.text = param.players[1].name;
					}
				}
				this.scene.widgets.ssWidgets.oRatingLabel.text = param.enemyRating.ToString ();
				this.scene.widgets.ssWidgets.yRatingLabel.text = ApplicationModel.Instance.userInfo.rating.ToString ();
				opponent.name = oppName;
			
				widgets.boxWidgets.initDirectionController.SetChampions(you , opponent , myTurnFirst);
						
				stage3D.UpdateGuard();
				
				// Stops the release at the end of the method; this branch schedules no
				// IsWaitingFalse call of its own.
				isWaiting = true;

				this.scene.widgets.ssWidgets.YouNameLabel.text = ApplicationModel.Instance.userInfo.userName;

				widgets.initDeckGemsController.InitGems();

				// The battle-start flag and the scene's init callback fire one second after this
				// message is handled.
				LeanTween.delayedCall(1, ()=>{
					battleData.isBattleStart = true;
					scene.OnInitDataDone();
				});

			} else if (param.header == ServerToClientHeader.Draw)  {
				int cardCnt = DrawCard(param);
				// The wait is held only when cards were drawn and the subscene asks for it. For
				// example, 3 cards give 3 × 0.1 + 0.5 = 0.8 seconds before release. Otherwise
				// isWaiting stays false and the wait is released at the end.
				if (cardCnt > 0 && scene.subscene.drawWait) {
					isWaiting = true;
					float time = cardCnt * 0.1f;
					LeanTween.delayedCall(time + 0.5f,  ()=> {scene.IsWaitingFalse(nowIndex);});
				}
			} else if (param.header == ServerToClientHeader.Discard) {
				// Removes each listed card from its owner's hand and detaches its click handler.
				// The cards are destroyed 1.5 seconds later, after which your hand layout is
				// refreshed.
				List<DrawCardInfo> yourInfoList = param.GetCardListBySide(y_side);
				List<DrawCardInfo> oppInfoList  = param.GetCardListBySide(o_side);
				
				List<DrawnCard> destroyList = new List<DrawnCard>();

				foreach(DrawCardInfo cardInfo in yourInfoList) {
					DrawnCard card = you.hands.Find(a => a.dcid == cardInfo.dcid);
					card.drawnCardEvent -= scene.OnMouseActionOnCard;
					you.hands.Remove(card);
					destroyList.Add(card);
					card.IsCardSelected = true;
				}
				foreach(DrawCardInfo cardInfo in oppInfoList) {
					DrawnCard card = opponent.hands.Find(a => a.dcid == cardInfo.dcid);
					card.drawnCardEvent -= scene.OnMouseActionOnCard;
					opponent.hands.Remove(card);
					destroyList.Add(card);
					card.IsCardSelected = true;
				}
			
				
				isWaiting = true;
				LeanTween.delayedCall(1.5f,
				                      ()=>{
					foreach(DrawnCard card in destroyList) {
						GameObject.Destroy(card.gameObject);
						card.DestroyWithCrumble();
					}
					// DontRequireReceiver keeps SendMessage from logging an error when no
					// component on yourHands has a Reposition method.
					widgets.yourHands.SendMessage("Reposition", SendMessageOptions.DontRequireReceiver);
					this.scene.IsWaitingFalse(nowIndex);
				});
			} else if (param.header == ServerToClientHeader.UpdateParam) {

				foreach(PermanentInfo info in param.permanentList) {

					DrawnPermanent dp = battleData.GetPermanent(info.pid);
					if (dp != null) {
						// Only creatures whose position changed are tweened, over 0.5 seconds, to
						// the slot for that position on their owner's side of the board, with a
						// move sound. UpdateParam then applies the remaining values.
						if (dp is DrawnCreature && dp.currentParam.position != info.position) {
							Vector3 pos = PermanentPositionDefs.GetPos(info.position, dp.side == y_side);
							LeanTween.moveLocal(dp.gameObject, pos, 0.5f).setEase(TweenManager3D.Instance.InOut1);
							SoundManager.Instance.PlaySE(SePattern.GLB08_Statue_Move, SePlayType.Once);
						}

						dp.UpdateParam(info);
						scene.widgets.ssWidgets.cardDetailPanel_R.updateStatusLabel(info);
						
					}
					
					// Pids 1 and 2 are the two players, and their health becomes the player's lp.
					// For any other known permanent, ownership follows info.side: it is added to
					// that player's list when missing and removed from the other player's list.
					if (info.pid == 1 || info.pid == 2) {
						battleData.GetPlayer(info.pid).lp = info.health;
					} else if (dp != null && !battleData.GetPlayer(info.side).GetAllPermanents().Contains(dp)){
						//敵が召喚した場合
						battleData.GetPlayer(info.side).permanents.Add(dp);
						battleData.GetEnemyPlayer(info.side).permanents.RemoveAll(a => a.pid == dp.pid);
					}
				}

				// Guard display is refreshed once, after every permanent in the message has been
				// applied.
				stage3D.UpdateGuard();

			} else if (param.header == ServerToClientHeader.ManaPool) {
				ManaInfo yourMana = param.GetManaBySide(y_side);
				ManaInfo oppMana  = param.GetManaBySide(o_side);
				// The second argument is true only for your own mana; the null check on your mana
				// widget gates both players' widgets.
				you.UpdateMana(yourMana, true);
				opponent.UpdateMana(oppMana, false);

				if (widgets.yourManaNum != null) {
					widgets.yourManaNum.UpdateByPlayer(you);
					widgets.opponentManaNum.UpdateByPlayer(opponent);
				}
			} else if (param.header == ServerToClientHeader.PutPermanent) {
				// Creatures found while scanning are collected here so their summon effects start
				// only after every permanent in the message has been placed.
				List<DrawnCreature> directSummonList = new List<DrawnCreature>();
				foreach(PermanentInfo info in param.permanentList) {
					if (info.permanentType == PermanentType.CREATURE) {
						BattleStagePlayer player = (info.side == y_side) ? you : opponent;
					
						DrawnCreature creature = DrawCreatureDetail(info);
						// Board numbers are 1-based; with two creatures already on the board, the
						// new one gets 3.
						creature.numberInBoard = player.permanents.Count + 1;
						creature.transform.localPosition -= Vector3.up;
						player.permanents.Add(creature);

						isWaiting = true;

						stage3D.UpdateGuard();

						// If the stage director is already playing the card with this dcid, that
						// card's animation shows the creature. Otherwise a summon effect is
						// queued, except for statues.
						if (stage3D.directionCrtl.currentCardDcid == info.dcid) {
							stage3D.PlayCardCreature(creature);
						} else if (creature.permanentType != PermanentType.STATUE) {
							directSummonList.Add(creature);
						}
					} else if (info.permanentType == PermanentType.ENCHANTMENT) {
						// The new enchant's slot index is the owner's list count minus one after
						// the Add; for example, the first enchant uses index 0. A magic-ball
						// effect plays at once, and the set effect plus enchant refresh follow 0.6
						// seconds later.
						BattleStagePlayer player = battleData.GetPlayer(info.side);
						player.enchantParamList.Add(info);
						if(player.side == battleData.you.side){
							Vector3 targetPos = widgets.enchantController.opponentEnchantList[player.enchantParamList.Count - 1].transform.localPosition;
							stage3D.directionCrtl.PlayMagicBallEffect(new Vector3(targetPos.x, 0f, targetPos.z));
							LeanTween.delayedCall(0.6f,()=>{
								stage3D.directionCrtl.PlayEnchantSetEffect(new Vector3(targetPos.x, 0f, targetPos.z));
								stage3D.UpdateEnchant(battleData, 0, 0);
							});
						}else{
							Vector3 targetPos = widgets.enchantController.yourEnchantList[player.enchantParamList.Count - 1].transform.localPosition;
							stage3D.directionCrtl.PlayMagicBallEffect(new Vector3(targetPos.x, 0f, targetPos.z));
							LeanTween.delayedCall(0.6f,()=>{
								stage3D.directionCrtl.PlayEnchantSetEffect(new Vector3(targetPos.x, 0f, targetPos.z));
								stage3D.UpdateEnchant(battleData, 0, 0);
							});
						}
					}
				}
				for (int i = 0; i < directSummonList.Count; i ++) {
					stage3D.PlaySummonEffect(directSummonList[i]);
				}
				directSummonList.Clear();
			} else if (param.header == ServerToClientHeader.DestroyPermanent) {
				foreach(PermanentInfo info in param.permanentList) {
					// The call comes first so every permanent is destroyed even after isWaiting is
					// already true. The wait is held if at least one board permanent was removed.
					isWaiting = DestroyPermanent(info) || isWaiting;
				}
			} else if (param.header == ServerToClientHeader.Attack) {

				// Targets missing from battleData are left out of defenders. The attack plays only
				// when both the attacker and the main target exist, and doubleAttackFlag 1 selects
				// the double attack.
				DrawnPermanent attacker = scene.battleData.GetPermanent(param.pid);
				DrawnPermanent defender = scene.battleData.GetPermanent(param.targetPid);
				List<DrawnPermanent> defenders = new List<DrawnPermanent>();
				foreach(TargetInfo info in param.targetInfoList) {
					DrawnPermanent dp = scene.battleData.GetPermanent(info.targetId);
					if (dp != null) defenders.Add(dp);
				}

				if (attacker != null && defender != null) {
					stage3D.PlayAttack(attacker, defender, defenders, param.doubleAttackFlag == 1);
					isWaiting = true;
				}

			} else if (param.header == ServerToClientHeader.PlaySpell) {
				// Your own card keeps its hand position and crumbles where it is. The opponent's
				// card is first given its face from param.mid and then crumbles from the default
				// opponent card position. The card leaves the hand either way, but only your
				// card's object is destroyed here.
				DrawnCard card = battleData.GetHandsCard(param.dcid);
				BattleStagePlayer player = battleData.GetOwnerPlayerOfDcid(param.dcid);
				debugmsg += " ps dcid:" + param.dcid + " mid:" + param.mid;
				if (card != null && player != null) {
					debugmsg += " side:" + player.side;
					card.drawnCardEvent -= scene.OnMouseActionOnCard;
					if(player.side == y_side){
						stage3D.KeepCardObjectData(card.dcid, card.transform.position);
						stage3D.PlayCardCrumbleEffect(card.transform.position ,card.rarity);
					}else{
						card.InitByMid(param.mid);
						stage3D.KeepCardObjectData(card.dcid, stage3D.directionCrtl.opponentCardDefaultPos);
						stage3D.PlayCardOppenentCrumbEffect(card);
					}
					player.hands.Remove(card);
					if(player.side == y_side){
						GameObject.Destroy(card.gameObject);
					}
					scene.bui.PlayDirectPlayCard (param.mid, player.side == y_side);
					debugmsg += " ok";
					isWaiting = true;
				}
			} else if (param.header == ServerToClientHeader.PlayAbility) {
				// For enchantments the pid is removed from both players' enchant lists, so the
				// owner does not need to be known. For other permanents the effect plays only if
				// the pid is found.
				if (param.permanentType == PermanentType.ENCHANTMENT) {
					isWaiting = true;
					stage3D.PlayActivateEnchant(battleData, param.pid, param.mid);
					scene.ShowActivateEnchantInfo(param.mid);
					you.enchantParamList.RemoveAll(a =>a.pid == param.pid);
					opponent.enchantParamList.RemoveAll(a =>a.pid == param.pid);
					scene.widgets.enchantController.EnchantPlayLight(param.cardList);
				} else {
					DrawnPermanent dp = battleData.GetPermanent(param.pid);
					if (dp != null) {
						stage3D.PlayAbilityEffect(dp);
						isWaiting = true;
					}
				}
			} else if (param.header == ServerToClientHeader.Direct) {
				// Nothing happens when VFX are disabled, and the wait is then released at the end.
				// Enchantment directions play without checking the looked-up info. Other
				// directions need a nonzero directId and a found info. Both set the scene's wait
				// flag directly and pass nowIndex to the stage.
				if(scene.enableVFX){
				string debug = "  =============== DIRECT  =================== \n";
				debug += string.Format ("dcid: {0}   directID: {1}  card list: {2}" , param.dcid , param.directId , param.cardList.Count);


				if (param.permanentType == PermanentType.ENCHANTMENT) {
					DirectInfo info = LocalMasterManager.Instance.GetDirectInfo(param.directId);
					isWaiting = true;
					scene.isWaiting = true;
					stage3D.PlayDirect(info, param.dcid, param.cardList, nowIndex);
				} else if (param.directId != 0) {
					DirectInfo info = LocalMasterManager.Instance.GetDirectInfo(param.directId);
					if(info != null) {
						isWaiting = true;
						scene.isWaiting = true;
						stage3D.PlayDirect(info, param.dcid, param.cardList, nowIndex);
					}
				}
				}

			} else if (param.header == ServerToClientHeader.Finish) {

				//BattleStageがチュートリアルならなんもしない
				if(scene.binfo.tutorialFlag == 1){
					// When the first tutorial entry still has unread text, only the battle-end
					// flag is set and the method returns. This skips the finish handling and the
					// final wait release.
					if (scene.widgets.currentTutorialInfoList != null){
						if(scene.widgets.currentTutorialInfoList.Count > 0){
							if(scene.widgets.currentTutorialInfoList[0].textList != null && scene.widgets.currentTutorialInfoList[0].textList.Count > 0){
								if(MonoBehaviourSingleton<TutorialController>.Instance.currentTextNum < scene.widgets.currentTutorialInfoList[0].textList.Count){
									MonoBehaviourSingleton<TutorialController>.Instance.isBattleEndFlg = true;
									return;
								}
							}
						}
					}
				}
			

				// Ends interaction on the battle screen before the result is shown.
				scene.subscene.MenuButton.gameObject.SetActive(false);
				scene.isEnabledOrbit = false;
				scene.isFinish = true;
				scene.ShowHeaderFooter();
				scene.CancelSelectMode(true , false);
				// Live battles close the connector and request the result, which arrives in
				// OnReceiveResponse or OnReceiveResponseError. Replays open the result dialog
				// directly. Spectated battles get neither here.
				if(!scene.binfo.isReplay && !scene.binfo.isSpectator) {
					scene.connector.OnDestroy();
					BattleFinishService results_req = new BattleFinishService();
					results_req.onReceiveResponse += OnReceiveResponse;
					results_req.onReceiveResponseError += OnReceiveResponseError;
					results_req.request.battleId = scene.binfo.battle_id;
					ProtocolManager.Request(results_req);
				}
				// リプレイならバトル結果ダイアログ表示
				if(scene.binfo.isReplay) {
					DialogBattleFinish.Create(scene);
				}
			} else if (param.header ==  ServerToClientHeader.RadioChat) {
				// flag is true when the chat came from you. Numbers 1 to 6 map to fixed texts; any
				// other number leaves the text empty. The radio message is shown only for the
				// opponent's chat.
				bool flag = param.side == y_side ? true : false;
				scene.SetChatNumber(flag, param.chat_number);

				string messageStrings = string.Empty;
				switch (param.chat_number) {
					case 1:
						messageStrings = "hello";
						break;
					case 2:
						messageStrings = "let's go";
						break;
					case 3:
						messageStrings = "quickly";
						break;
					case 4:
						messageStrings = "No matter";
						break;
					case 5:
						messageStrings = "wait!!!";
						break;
					case 6:
						messageStrings = "ok?";
						break;
				}
				if (!flag) {
					scene.widgets.ssWidgets.radiomesseage.text = messageStrings;
					scene.subscene.MoveRadioMessage();
				}
			} else if (param.header == ServerToClientHeader.HandsToLibrary) {
				List<DrawCardInfo> yourInfoList = param.GetCardListBySide(y_side);
				List<DrawCardInfo> oppInfoList  = param.GetCardListBySide(o_side);

				// Cards return one after another. The delay starts at count × 0.05 + 0.01 and
				// drops by 0.05 per card; for example, 3 cards get 0.16, 0.11 and 0.06. The wait
				// is released after 0.7 seconds whatever the count.
				float time = yourInfoList.Count * 0.05f + 0.01f;
				foreach (DrawCardInfo cardInfo in yourInfoList) {
					
					
					DrawnCard card = you.hands.Find(a => a.dcid == cardInfo.dcid);
					card.drawnCardEvent -= scene.OnMouseActionOnCard;
					you.hands.Remove(card);
					widgets.yourHands.ReturnToLibrary(card, time);
					time -= 0.05f;
				}
				time = oppInfoList.Count * 0.05f + 0.01f;
				
				foreach (DrawCardInfo cardInfo in oppInfoList) {
					
					DrawnCard card = opponent.hands.Find(a => a.dcid == cardInfo.dcid);
					card.drawnCardEvent -= scene.OnMouseActionOnCard;
					opponent.hands.Remove(card);
					widgets.opponentHands.ReturnToLibrary(card, time);
					time -= 0.05f;
				}
				
				
				
				isWaiting = true;
				LeanTween.delayedCall(0.7f,
				                      ()=>{this.scene.IsWaitingFalse(nowIndex);});


			} else if (param.header == ServerToClientHeader.FieldToHands) {
				DrawnPermanent permanent = battleData.GetPermanent(param.pid);
				// When the permanent exists, it leaves both boards and the new hand cards are
				// created for the statue-to-gem animation. Only your own cards get the click
				// handler and a shadow. Without it the cards are simply drawn. isWaiting is not
				// set, so the wait is released at the end.
				if (permanent) {
					you.permanents.RemoveAll(a => a.pid == permanent.pid);
					opponent.permanents.RemoveAll(a => a.pid == permanent.pid);

					List<DrawnCard> drawCards = new List<DrawnCard>();
					foreach(DrawCardInfo info in param.cardList) {
						DrawnCard card = CreateDrawnCard(info);
						if (info.side == y_side) {
							card.drawnCardEvent += scene.OnMouseActionOnCard;
							you.hands.Add(card);
							card.SetCastShadow(true);
						} else {
							opponent.hands.Add(card);
						}
						drawCards.Add(card);
					}
					stage3D.PlayStatueToGem(permanent, drawCards);
				} else {
					DrawCard(param);
				}
			} else if (param.header == ServerToClientHeader.BoardInfo) {

				// Full resync: the time board is restarted from the stored turn times. Hands,
				// board and enchantments are cleared, then the champions, mana, hands and
				// permanents are rebuilt from this message.
				debugmsg += " bi ";
				widgets.timeBoard.StartUpdateRemain();
				widgets.timeBoard.SetTurnTime(battleData.turnTime);
				widgets.timeBoard.SetRemainTime(battleData.remainTurnTime);
				widgets.timeBoard.SetSide(battleData.currentSide, you.side);
				widgets.timeBoard.StartBattle(true);
				
				RefleshBoard();
				you.champion = stage3D.CreateYourChampion();
				opponent.champion = stage3D.CreateOpponentChampion();
				
				InitChampion(you, param.GetPlayerBySide(you.side));
				InitChampion(opponent, param.GetPlayerBySide(opponent.side));

				List<DrawCardInfo> yourInfoList = param.GetCardListBySide(y_side);
				List<DrawCardInfo> oppInfoList  = param.GetCardListBySide(o_side);

				ManaInfo yourMana = param.GetManaBySide(y_side);
				ManaInfo oppMana  = param.GetManaBySide(o_side);
				you.UpdateMana(yourMana, true);
				opponent.UpdateMana(oppMana, false);
				if (widgets.yourManaNum != null) {
					widgets.yourManaNum.UpdateByPlayer(you);
					widgets.opponentManaNum.UpdateByPlayer(opponent);
				}
				
				// Quick mode attaches cards to the hand widgets immediately and lays them out at
				// once instead of queueing draw animations.
				DrawCard(param, true);

				foreach(PermanentInfo pinfo in param.permanentList) {
					if (pinfo.permanentType == PermanentType.CREATURE) {
						BattleStagePlayer player = (pinfo.side == y_side) ? you : opponent;
						
						DrawnCreature creature = DrawCreatureDetail(pinfo);
						// With the resummon flag set, each creature starts one unit lower and
						// plays a summon effect after reSummonTime. The flag is cleared at the end
						// of this branch, so it affects only this message.
						if (scene.reSummonFlag)
							creature.transform.localPosition -= Vector3.up;
						player.permanents.Add(creature);

						ReSummonCreature(creature);
						
					} else if (pinfo.permanentType == PermanentType.ENCHANTMENT) {
						BattleStagePlayer player = battleData.GetPlayer(pinfo.side);
						player.enchantParamList.Add(pinfo);
						
					}  else if (pinfo.permanentType == PermanentType.WEAPON) {
						DrawnPermanent dp = battleData.GetPermanent(pinfo.pid);
						if (dp != null) dp.UpdateParam(pinfo);
					}
				}
				
				
				
				stage3D.UpdateEnchant(battleData, 0, 0);
				stage3D.UpdateGuard();

				scene.OnInitDataDone();

				// The selection glow is refreshed half a second after the rebuild.
				LeanTween.delayedCall(0.5f, scene.bui.selectWorker.UpdateGlowEffect);

				isWaiting = true;

				if(scene.binfo.tutorialFlag != 1 && !scene.binfo.isReplay){
					scene.subscene.MenuButton.gameObject.SetActive(true);
				}

				if(!scene.binfo.isReplay){
					scene.widgets.ssWidgets.OpponentName.gameObject.SetActive(true);
					scene.widgets.ssWidgets.YouName.gameObject.SetActive(true);
				}
				this.scene.widgets.ssWidgets.YouNameLabel.text = ApplicationModel.Instance.userInfo.userName;
				// The practice check here reads resumeInfo, while the Init branch reads
				// battleInfo.
				if (ApplicationModel.Instance.resumeInfo.battle_type == (int)BattleType.Practice) {
					this.scene.widgets.ssWidgets.OpponentNameLabel.text = opponent.champion.championInfo.name;
				} else {
					if (opponent.side == 1) {
						this.scene.widgets.ssWidgets.OpponentNameLabel.text = param.players[0].name;
					} else {
						this.scene.widgets.ssWidgets.OpponentNameLabel.text = param.players[1].name;
					}
				}

				// A pending replay stop becomes one forced wait, and the request is then consumed.
				if (scene.subscene.replayStop) {
					scene.isForceWaiting = true;
					scene.subscene.replayStop = false;
				}

				if (scene.reSummonFlag) {
					scene.reSummonFlag = false;
				}
				
			} else if (param.header ==  ServerToClientHeader.SelectPhase) {
				// Only the first select or main phase of the battle reaches ExecSelectPhase, and
				// MainPhase sets the same flag. Once either has been handled, later SelectPhase
				// messages do nothing.
				if (!scene.isDoneFirstMainOrSelect) {
					scene.isDoneFirstMainOrSelect = true;
					scene.rpPreprocesser.ExecSelectPhase(param);
				}
			} else if (param.header == ServerToClientHeader.StartTurn) {
				//リプレイの時消えてるので戻す
				scene.subscene.currentTurn = param.turn;
				scene.subscene.UpdateReplayHeader();
				if (!scene.subscene.widgets.cardDetailPanel_R.gameObject.activeInHierarchy) {
					scene.subscene.widgets.cardDetailPanel_R.gameObject.SetActive(true);
				}

				if(scene.binfo.tutorialFlag != 1 && !scene.binfo.isReplay){
					scene.subscene.MenuButton.gameObject.SetActive(true);
					scene.widgets.ssWidgets.OpponentName.gameObject.SetActive(true);
					scene.widgets.ssWidgets.YouName.gameObject.SetActive(true);
				}

				// Both champions' health is recorded at the start of each turn.
				scene.battleData.myChampionBeforeHp = scene.you.champion.championInfo.health;
				scene.battleData.opChampionBeforeHp = scene.opponent.champion.championInfo.health;

				scene.isEnabledOrbit = true;

				// A turn starting during mulligan closes the mulligan panel, clears the
				// selections, restores lighting and resets the selection timing.
				if (scene.bui.selectTiming == SelectTimingType.Mulligan) {
					foreach(DrawnCard card in you.hands) {
						widgets.yourHands.ClearAllSelect();
					}
					LightManager.ResetAllBrightness(0.5f);
					widgets.mulliganPanel.SetPanelActive(false);
					widgets.mulliganPanel.Show(false);
					scene.bui.selectTiming = SelectTimingType.None;
					scene.ShowCardInfo(null , null , false , null);
				}

				MonoBehaviourSingleton<BoxController>.Instance.widgets.battleCamera.OutHoverCard();
				widgets.yourHands.ChangeHandPosition(false);
				scene.ShowCardInfo(null , null , false , null);

				// The new active side and turn times are stored before the time board rotates,
				// because RotateInStartTurn receives battleData.
				battleData.currentSide    = param.activeSide;
				isWaiting = true;
				widgets.yourHands.ChangeHandPosition(false);
				battleData.turnTime       = param.turnTime;
				battleData.remainTurnTime = param.remainTurnTime;
				widgets.timeBoard.StartUpdateRemain();
				widgets.timeBoard.RotateInStartTurn(battleData);

				// Shared by both callbacks: it is set in the 1.0-second callback and read in the
				// 1.5-second one, so the earlier delay must stay shorter.
				bool isAnimatorflg = false;
				LeanTween.delayedCall(1.0f,
				                      ()=>{
					// On turn 1 of a Gambit battle, START is shown for both players instead of a
					// turn owner banner.
					if(scene.binfo.battle_type == BattleType.Gambit && param.turn == 1){
						scene.ShowHeaderFooter();
						widgets.ssWidgets.startTurnWidget.Show("START");
						isAnimatorflg = true;
					}else if (isMyTurn) {
						scene.ShowHeaderFooter();
						widgets.ssWidgets.startTurnWidget.Show("YOUR TURN");
						isAnimatorflg = true;
						widgets.timeBoard.isTurnTimeOut = false;
					} else {
						scene.bui.selectTiming = SelectTimingType.None;
						widgets.ssWidgets.startTurnWidget.Show("OPPONENT'S TURN");
						isAnimatorflg = false;
					}
				});

				LeanTween.delayedCall(1.5f,
				                      ()=>{
					// The wait is released here, after the turn banner. Select mode is cancelled
					// for both players, with the second argument true only on your turn.
					scene.IsWaitingFalse(nowIndex);
					if(isMyTurn) {
						scene.CancelSelectMode(true , true);
					} else {
						scene.CancelSelectMode(true , false);
					}


					MonoBehaviourSingleton<BoxController>.Instance.BattleTurnAnimator(isAnimatorflg);
				});
				
			}
			
			else if (param.header == ServerToClientHeader.SpecialCard) {
				// Drawn like a Draw message, but the wait is never held.
				DrawCard(param);
			} else if (param.header == ServerToClientHeader.UpdateManaCost) {
				List<DrawCardInfo> yourInfoList = param.GetCardListBySide(y_side);
				List<DrawCardInfo> oppInfoList  = param.GetCardListBySide(o_side);
			
	
				// Only cards found in your hand get the new values; dcids with no matching card
				// are skipped.
				foreach(DrawCardInfo cardInfo in yourInfoList) {
					DrawnCard card = you.hands.Find(x => x.dcid == cardInfo.dcid);
					if (card != null) {
						card.UpdateCardParam(cardInfo);
					}
					
				}
				
				
				
			} else if (param.header == ServerToClientHeader.MulliganPhase) {

				// Raises your hand, switches selection to mulligan and opens the panel. The
				// match-found analytics event is sent only for live, non-spectated games.
				widgets.yourHands.ChangeHandPosition(true);
				scene.bui.selectTiming = SelectTimingType.Mulligan;
				widgets.mulliganPanel.Show(true);

				if(!scene.binfo.isReplay && !scene.binfo.isSpectator) {
					Analytics.SendMatchSearchSuccess(this.scene);
				}

			} else if (param.header == ServerToClientHeader.MainPhase) {
				// Setting this flag makes later SelectPhase messages skip their handler.
				scene.isDoneFirstMainOrSelect = true;
				scene.DelayedExecMain(param);
			} else if (param.header == ServerToClientHeader.Focus) {
				debugmsg += " focus";
				// Target type 0 is a permanent, passed with its renderer bounds; type 1 is a hand
				// card, passed without bounds. Missing targets and other types are skipped, and
				// the eye icon is updated only when at least one target remains.
				List<EyeIcon.FocusTargetInfo> targetInfoList = new List<EyeIcon.FocusTargetInfo>();
				foreach(TargetInfo info in param.targetInfoList) {
					debugmsg +="[ type:" + info.targetType +" id:"+ info.targetId + " ]";
					if (info.targetType == 0) {
						DrawnPermanent target = scene.battleData.GetPermanent(info.targetId);
						if (target == null) continue;
						EyeIcon.FocusTargetInfo targetInfo = new EyeIcon.FocusTargetInfo();
						targetInfo.target           = target.gameObject;
						targetInfo.targetType		= info.targetType;
						targetInfo.targetBounds = target.renderer.bounds;

						targetInfoList.Add(targetInfo);
					} else if (info.targetType == 1) {
						DrawnCard target = battleData.GetHandsCard(info.targetId);
						if (target == null) continue;
						EyeIcon.FocusTargetInfo targetInfo = new EyeIcon.FocusTargetInfo();
						targetInfo.target           = target.gameObject;
						targetInfo.targetType       = info.targetType;
						targetInfoList.Add(targetInfo);
						
					}
				}
				if (targetInfoList.Count > 0) {
					scene.widgets.ssWidgets.eyeIcon.SetTargetList(targetInfoList);
				}
			} else if (param.header == ServerToClientHeader.History) {
				CheckHistory(param);
			} else if (param.header == ServerToClientHeader.ForceReflesh) {
				// Only clears the board; nothing is rebuilt until a later message adds cards and
				// permanents.
				RefleshBoard();
			} else if (param.header == ServerToClientHeader.PositionInfo) {
				widgets.characterSlot.ShowNegativePosition(param.positionList, y_side);
			}
			
			// Reached by every branch except the early tutorial return.
			if (!isWaiting) {
				scene.IsWaitingFalse(scene.paramIndex);
			}
		}
		
		/// <summary>
		/// Only finish responses are handled: status 0 opens the finish panel with the result, and
		/// any other status is logged.
		/// </summary>
		public void OnReceiveResponse(ProtocolServiceBase service){
			if (service.responseObject is BattleFinishService.Response) {
				BattleFinishService.Response res = (BattleFinishService.Response)service.responseObject;
				if (res.status == 0) {
					widgets.ssWidgets.finishPanel.Show(res);
				} else {
					Debug.LogError("error in craft API error_code: "+res.status);
				}
			}
		}

		/// <summary>
		/// Only logs; the finish panel is not shown on a failed request.
		/// </summary>
		public void OnReceiveResponseError(ProtocolServiceBase service){
			Debug.LogError("ERROR ----------------");
		}

		/// <summary>
		/// Creates a hand card for each listed card of both sides and plays one draw sound per
		/// card. Only your own cards get the click handler and a shadow. Returns the larger of the
		/// two counts; for example, you 2 and opponent 3 gives 3, which the Draw branch uses for
		/// its wait length.
		/// </summary>
		public int DrawCard(ServerToClientParam param, bool isQuickUpdate = false) {


			List<DrawCardInfo> yourInfoList = param.GetCardListBySide(y_side);
			List<DrawCardInfo> oppInfoList  = param.GetCardListBySide(o_side);
			SePattern yourSe, oppSe;
			if (param.header == ServerToClientHeader.MulliganPhase) {
				yourSe = SePattern.GLB01_Gem_Draw;
				oppSe  = SePattern.GLB01_Gem_Draw;
			} else {
				yourSe = SePattern.GLB01_Gem_Draw;
				oppSe  = SePattern.GLB01_Gem_Draw;
			}

			foreach(DrawCardInfo info in yourInfoList) {
				
				DrawnCard card = CreateDrawnCard(info);

				card.drawnCardEvent += scene.OnMouseActionOnCard;

				SoundManager.Instance.PlaySE(yourSe, SePlayType.Once);
				
				you.hands.Add(card);

				card.SetCastShadow(true);

				if (isQuickUpdate) {
					widgets.yourHands.AddChild(card.transform);
				} else {
					widgets.yourHands.AddChildWaitQueue(card.transform);
				}
				
				
			}
			foreach(DrawCardInfo info in oppInfoList) {
				
				DrawnCard card = CreateDrawnCard(info);
				if (isQuickUpdate) {
					widgets.opponentHands.AddChild(card.transform);
				} else {
					widgets.opponentHands.AddChildWaitQueue(card.transform);
				}
				
				SoundManager.Instance.PlaySE(oppSe, SePlayType.Once);
				
				opponent.hands.Add(card);
			}
			

			if (isQuickUpdate) {
				widgets.yourHands.UpdateAllQuickly();
				widgets.opponentHands.UpdateAllQuickly();
			}
			return oppInfoList.Count > yourInfoList.Count ? oppInfoList.Count : yourInfoList.Count;
		}


		/// <summary>
		/// The prefab is chosen by the card's spell type in the local master data. It starts at a
		/// fixed local offset before the hand widget takes it over.
		/// </summary>
		private DrawnCard CreateDrawnCard(DrawCardInfo info){
			CardInfo masterData = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetCard (info.mid);

			GameObject cardBody = CommonAssets.CardInstance(masterData.spellType);
			cardBody.transform.localPosition = new Vector3(0.2f , 0f , -0.4f);
			DrawnCard card = cardBody.GetComponent<DrawnCard>();
			card.SetCardInfo(masterData, info, true);
			return card;
		}
		
		/// <summary>
		/// Builds a creature, or a weapon for any other type, on the given side. It is initialised
		/// from its mid before UpdateParam applies the server values, then positioned. The click
		/// handler is assigned with =, replacing any handler already set, before the model is
		/// loaded.
		/// </summary>
		private DrawnCreature DrawCreatureDetail(PermanentInfo pinfo) {
			DrawnCreature creature = null;
			if (pinfo.permanentType == PermanentType.CREATURE)
				creature = stage3D.CreateCreatureBySide (pinfo.side);
			else
				creature = stage3D.CreateWeaponBySide (pinfo.side);
			creature.InitByMid(pinfo.mid);
			creature.UpdateParam(pinfo);
			stage3D.UpdatePosBySide(pinfo.side, creature);
			creature.drawnCardEvent = scene.OnMouseActionOnPermanent;
			creature.LoadModel();
			
			return creature;
		}
		
		/// <summary>
		/// Returns true only when a board permanent was removed. Removing an enchantment, or
		/// finding nothing, returns false, so callers do not hold the wait.
		/// </summary>
		private bool DestroyPermanent(int pid) {
			DrawnPermanent permanent = battleData.GetPermanent(pid);
			if (permanent != null) {
				DestroyCreature(permanent);
				return true;
			}
			PermanentInfo enchantInfo = battleData.GetEnchant(pid);
			if (enchantInfo != null) {
				DestroyEnchant(enchantInfo.pid, enchantInfo.mid);
			}
			return false;
		}
		
		/// <summary>
		/// Same lookup as the pid overload, and it also adds the pid and type to the debug text.
		/// </summary>
		private bool DestroyPermanent(PermanentInfo pinfo) {
			debugmsg += "[p:" + pinfo.pid + " typ:" + pinfo.permanentType + "]";
			DrawnPermanent permanent = battleData.GetPermanent(pinfo.pid);
			if (permanent != null) {
				DestroyCreature(permanent);
				return true;
			}
			PermanentInfo enchantInfo = battleData.GetEnchant(pinfo.pid);
			if (enchantInfo != null) {
				DestroyEnchant(enchantInfo.pid, enchantInfo.mid);
			}
			return false;
		}

		
		/// <summary>
		/// The pid is removed from both players' lists, so the caller does not need to know the
		/// owner.
		/// </summary>
		private void DestroyCreature(DrawnPermanent dp) {
			you.permanents.RemoveAll(a => a.pid == dp.pid);
			opponent.permanents.RemoveAll(a => a.pid == dp.pid);
			stage3D.RemoveCreature(dp);
		}

		private void DestroyEnchant(int pid, int mid) {
			// The stage refresh runs while the enchant is still in the players' lists; the entries
			// are removed afterwards.
			stage3D.UpdateEnchant(battleData, pid, mid);

			you.enchantParamList.RemoveAll(a => a.pid == pid);
			opponent.enchantParamList.RemoveAll(a => a.pid == pid);
		}
		
		/// <summary>
		/// Appends the message's history entries to the scene history in the order received.
		/// </summary>
		public void CheckHistory(ServerToClientParam param) {

			if (param.historyInfoList.Count <= 0) return;
			for (int i = 0; i < param.historyInfoList.Count; i ++) {
				HistoryBase history = param.historyInfoList[i];
				scene.history.Add(history);
			}
		}

		/// <summary>
		/// Needs the champion object already created and the player's side and pid set. It copies
		/// those values, attaches the permanent click handler and loads the model.
		/// </summary>
		private void InitChampion(BattleStagePlayer player, PlayerInfo info) {
			player.champion.drawnCardEvent = scene.OnMouseActionOnPermanent;
			player.champion.InitByChamionMid(info.championMid);
			player.champion.side = player.side;
			player.champion.pid = player.pid;
			player.champion.dcid = info.dcid;
			player.champion.LoadModel();
		}

		/// <summary>
		/// clearDiff additionally resets the time board's difference time.
		/// </summary>
		private void UpdateTimeBoard(bool clearDiff = false) {
			widgets.timeBoard.SetRemainTime(battleData.remainTurnTime);
			widgets.timeBoard.SetSide(battleData.currentSide, y_side);
			if (clearDiff) widgets.timeBoard.ResetDiffTime();
		}

		/// <summary>
		/// Focus, History and RadioChat return false; every other header returns true.
		/// </summary>
		private bool IsUpdateTimeBoard(int header) {
			if (header == ServerToClientHeader.Focus ||
			    header == ServerToClientHeader.History ||
			    header == ServerToClientHeader.RadioChat) return false;
			return true;
		}

		/// <summary>
		/// Each card's click handler is detached before its object is destroyed. Then the hands,
		/// stage, permanent lists, enchant lists and enchant widgets are all cleared. Champions are
		/// not touched here.
		/// </summary>
		private void RefleshBoard() {
			foreach (DrawnCard card in you.hands) {
				card.drawnCardEvent -= scene.OnMouseActionOnCard;
				GameObject.Destroy(card.gameObject);
			}
			you.hands.Clear();
			foreach (DrawnCard card in opponent.hands) {
				card.drawnCardEvent -= scene.OnMouseActionOnCard;
				GameObject.Destroy(card.gameObject);
			}
			opponent.hands.Clear();

			stage3D.ClearBattleStage();

			you.permanents.Clear();
			opponent.permanents.Clear();
			you.enchantParamList.Clear();
			opponent.enchantParamList.Clear();
			widgets.enchantController.ClearAll();
		}

		/// <summary>
		/// Does nothing when the tutorial controller has no arrow; otherwise it passes the flag on.
		/// </summary>
		private void TutorialArrowActiveChange(bool isActive) {
			if (MonoBehaviourSingleton<TutorialController>.Instance.tutorialArrow == null) {
				return;
			}
			if (isActive) {
				MonoBehaviourSingleton<TutorialController>.Instance.ArrowActiveChange(true);
			} else {
				MonoBehaviourSingleton<TutorialController>.Instance.ArrowActiveChange(false);
			}
		}
		
		/// <summary>
		/// Has an effect only while the scene's resummon flag is set, and the summon effect then
		/// starts after reSummonTime.
		/// </summary>
		private void ReSummonCreature(DrawnPermanent dp) {
			if (scene.reSummonFlag) {
				LeanTween.delayedCall(scene.reSummonTime, ()=>{stage3D.PlaySummonEffect(dp);});
			}
		}
	}	
}
