/*
 * Runs one card battle scene. It queues server messages and plays them back one at a time through
 * a reflector, and it sends player actions to the server. It also handles setup, tutorial guidance
 * and teardown. Setup begins when the component is enabled: InitBattle builds the helpers, and a
 * coroutine started at the end of that frame picks replay or live mode. Incoming lists arrive
 * through ReceiveResponse and sit in receiveList, which Update drains while isWaiting is false.
 * Each played message sets isWaiting, and it stays set until something clears it, such as
 * CoCommonWait, IsWaitingFalse or the opening sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using debugging;
namespace Zallezo
{

    public class BattleStage : MonoBehaviour
    {
        /// <summary>
        /// Must be assigned before connector, focusSender or ToggleConfirmButton are used, because
        /// those members read through it without a null check.
        /// </summary>
        public BattleStageSubScene subscene { get; set; }
        public BattleInfo binfo { get; set; }
        public BattleConnector connector { get { return subscene.connector; } }
        public BattleReplayWorker replayWorker { get; set; }
        public FocusSender focusSender { get { return subscene.focusSender; } }
        //3D背景のステージ。
        public StageController3D stage3D;
        /// <summary>
        /// Backing value for turn. ForcedTurnEndByTimeBoard copies it into the outgoing TurnEnd
        /// request.
        /// </summary>
        private int _turn;
        public int turn { get { return _turn; } set { _turn = value; } }
        public int gameFirstTurn { get; set; }
        /// <summary>
        /// Found by GameObject name in InitBattle and may stay null; DoneInit only starts the
        /// loading worker's completion coroutine when it was found.
        /// </summary>
        private BattleLoadingSceneWorker _loading;
        /// <summary>
        /// Set once by DoneInit; any later DoneInit call returns at once, so the loading worker is
        /// told only once.
        /// </summary>
        [HideInInspector]
        public bool isDoneInit = false;
        public BattleStagePlayer you { get { return battleData.you; } }
        public BattleStagePlayer opponent { get { return battleData.opponent; } }
        //カメラ類
        private Camera perspCamera;
        private Camera orthoCamera;
        public BattleStage.Widgets widgets;
        public TutorialInfo _tutorialInfo;
        public BattleStage.Pools pools;
        /// <summary>
        /// Recreated in InitBattle on every enable, so you, opponent, currentSide and isMyTurn give
        /// fresh state for each battle.
        /// </summary>
        [HideInInspector]
        public BattleStageData battleData;
        private ReceiveParamReflector reflector;
        public ReceiveParamPreprocesser rpPreprocesser;
        [HideInInspector]
        public BattleStageUtil util;
        [HideInInspector]
        public BattleUIController bui;
        private List<ServerToClientParam> receiveList;
        private List<ServerToClientParam> receiveLogList;
        /// <summary>
        /// A second gate on PlayFromReceive, separate from isWaiting. While it is true the queue is
        /// not drained, even after isWaiting is cleared.
        /// </summary>
        [HideInInspector]
        public bool isForceWaiting = false;
        [HideInInspector]
        public bool isEnabledTurnEnd = false; //ターンエンド呼吸フラグ
        /// <summary>
        /// Set back to false in InitBattle. While true, SendResumeTest and SendAutoBattle send
        /// nothing, and Concede shows no forfeit dialog.
        /// </summary>
        [HideInInspector]
        public bool isFinish = false;
        /// <summary>
        /// Starts true, so PlayFromReceive does nothing until InitInEndFrame has built the
        /// reflector and cleared this flag.
        /// </summary>
        bool _isWaiting = true;
        /// <summary>
        /// Filled in Start from the application-wide setting.
        /// </summary>
        [HideInInspector]
        public bool enableVFX = true;
        /// <summary>
        /// Set only after a concede request has been sent from OnOutGame.
        /// </summary>
        [HideInInspector]
        public bool isOutGame = false;

        public List<HistoryBase> history;
        public List<DrawnCard> cardHandsList;
        public List<DrawnCard> drowOppCardList;
        /// <summary>
        /// These three local positions are the arrow targets for tutorial target type 3, with
        /// target values 1, 2 and 3.
        /// </summary>
        public Vector3 yourArea = new Vector3(-0.150000f, 0.0f, 0.0f);
        public Vector3 enemyArea = new Vector3(0.150000f, 0.0f, 0.0f);
        public Vector3 centerArea = new Vector3(0.0f, 0.0f, 0.0f);
        /// <summary>
        /// Seconds between the first long tap in a tutorial step and the automatic move to the next
        /// step.
        /// </summary>
        public float TUTORIAL_LONGTAP_SKIPTIME = 5.0f;
        public bool isWaiting
        {
            get
            {
                return _isWaiting;
            }
            set
            {
                _isWaiting = value;
            }
        }
        /// <summary>
        /// Gates ground and mirror clicks. It is set true only once the opening sequence or resume
        /// path ends, and false again in CloseBattle.
        /// </summary>
        public bool isEnabledOrbit { get; set; }
        public int currentSide { get { return battleData.currentSide; } }
        /// <summary>
        /// Returns 0 before InitInEndFrame has created the reflector, so it is safe to read during
        /// early setup.
        /// </summary>
        public int currentHeader { get { return reflector == null ? 0 : reflector.currentHeader; } }
        public bool isMyTurn { get { return battleData.isMyTurn; } }
        public bool isDoneFirstMainOrSelect { get; set; }

        /// <summary>
        /// Copies the global effects switch once, so a change to the application setting mid-battle
        /// is not picked up here.
        /// </summary>
        public void Start()
        {
            enableVFX = MonoBehaviourSingleton<ApplicationModel>.Instance.enableVFX;
        }

        /// <summary>
        /// Every enable starts a full InitBattle, so disabling and re-enabling the object resets
        /// the battle state and queues.
        /// </summary>
        void OnEnable()
        {
            InitBattle();
        }

        /// <summary>
        /// Kept until the last of the four chained loads finishes, then invoked once.
        /// </summary>
        private Action onInitLoadObjects;
        /// <summary>
        /// Loads the four UI parts one after another, each completion callback starting the next:
        /// world body, time board, hand console, then bottoms. Only when the bottoms arrive is the
        /// caller's callback run. Many Widgets properties read through these parts, so code using
        /// them must wait for that callback.
        /// </summary>
        public void InitObjects(Action callback)
        {
            onInitLoadObjects = callback;
            MonoBehaviourSingleton<SubSceneManager>.Instance.LoadOptionPartsInstance(OptionPartsType.AnotherWorldBody, OnCompleteLoadAW);
        }

        /// <summary>
        /// First link of the load chain. It stores the world body, which holds the opponent's hand,
        /// mana and return point, then requests the time board.
        /// </summary>
        private void OnCompleteLoadAW(GameObject obj)
        {
            widgets.awBody = obj.GetComponent<AnotherWorldBody>();
            MonoBehaviourSingleton<SubSceneManager>.Instance.LoadOptionPartsInstance(OptionPartsType.TimeBoard, OnCompleteLoadTimeBoard);
        }
        /// <summary>
        /// Second link. It stores the time board used for turn timing and the turn end button, then
        /// requests the hand console.
        /// </summary>
        private void OnCompleteLoadTimeBoard(GameObject obj)
        {
            widgets.timeBoard = obj.GetComponent<TimeBoardController>();
            MonoBehaviourSingleton<SubSceneManager>.Instance.LoadOptionPartsInstance(OptionPartsType.HandConsole, OnCompleteLoadConsole);
        }
        /// <summary>
        /// Third link. It stores the console, which holds your hand, mana and mirror, before the
        /// final load.
        /// </summary>
        private void OnCompleteLoadConsole(GameObject obj)
        {
            widgets.handConsole = obj.GetComponent<HandConsole>();
            //最後の呼び出し
            MonoBehaviourSingleton<SubSceneManager>.Instance.LoadOptionPartsInstance(OptionPartsType.BattleBottoms, OnCompleteLoadBottoms);
        }

        /// <summary>
        /// Last link. After the bottoms part is stored, every part behind the Widgets shortcuts is
        /// set, so the saved callback can run.
        /// </summary>
        private void OnCompleteLoadBottoms(GameObject obj)
        {
            widgets.battleBottoms = obj.GetComponent<BattleBottoms>();
            onInitLoadObjects.Invoke();
        }

        /// <summary>
        /// Resets the per-battle state and wires up input. It reads defaultGround, consoleMirror
        /// and both hand grids through the loaded parts, so InitObjects must have finished before
        /// this object is enabled. Setup that needs battleInfo is put off to InitInEndFrame.
        /// </summary>
        public void InitBattle()
        {
            // Taken from the shared box controller on each init, so header, footer, mirror and
            // intro controllers come from that singleton.
            widgets.boxWidgets = MonoBehaviourSingleton<BoxController>.Instance.widgets;
            var container = GameObject.Find("BattleLoadingSceneWorker");
            if (container != null)
            {
                _loading = container.GetComponent<BattleLoadingSceneWorker>();
            }
            replayWorker = new BattleReplayWorker(this);
            receiveList = new List<ServerToClientParam>();
            receiveLogList = new List<ServerToClientParam>();
            util = new BattleStageUtil(this);
            bui = new BattleUIController(this);
            battleData = new BattleStageData();
            history = new List<HistoryBase>();
            widgets.turnEndFlag = 0;
            isFinish = false;
            // Registers OnClickGround on two colliders, the near ground and the far field frame,
            // so a click on either reaches the same handler. OnExit removes both.
            InitGroundTrigger();
            InitMirrorTrigger();
            // The rest of setup waits one frame so the application model's battle info and the sub
            // scene are ready. isWaiting stays true until that coroutine ends.
            StartCoroutine(InitInEndFrame());
            LoadingCircle.Play(true);
            widgets.yourHands.ResetParamOnExit();
            widgets.opponentHands.ResetParamOnExit();
        }

        /// <summary>
        /// Stored so OnExit can remove exactly the delegates added in InitGroundTrigger and
        /// InitMirrorTrigger.
        /// </summary>
        private UIEventTrigger groundTrigger;
        private UIEventTrigger farGroundTrigger;
        private UIEventTrigger mirrorTrigger;
        private void InitGroundTrigger()
        {
            groundTrigger = widgets.defaultGround.GetComponent<UIEventTrigger>();
            farGroundTrigger = MonoBehaviourSingleton<BoxController>.Instance.widgets.fieldFrameCollidersObj.GetComponent<UIEventTrigger>();
            EventDelegate.Add(groundTrigger.onClick, this.OnClickGround);
            EventDelegate.Add(farGroundTrigger.onClick, this.OnClickGround);
        }

        private void InitMirrorTrigger()
        {
            mirrorTrigger = widgets.consoleMirror.GetComponent<UIEventTrigger>();
            EventDelegate.Add(mirrorTrigger.onClick, this.OnClickMirror);
        }

        /// <summary>
        /// Called once battle data is ready. It stops the loading circle and switches the box cover
        /// to battle mode, with HeaderFooterInit as the completion callback that goes on with the
        /// start. Lighting, room and deck gem animations start right away, alongside the cover
        /// change.
        /// </summary>
        public void OnInitDataDone()
        {
            LoadingCircle.Stop(true);
            MonoBehaviourSingleton<BoxController>.Instance.ChangeCover(BoxState.battle, HeaderFooterInit);
            LightManager.PlayAnimation(LightAnimState.Battle);
            LightManager.ChangeToBattleSetting();
            RoomManager.ChangeToSimple(0.01f);
            widgets.initDeckGemsController.PlayMoveUpAll();
        }

        /// <summary>
        /// Second stage of setup after the end of the frame. The reflector needs the spectator flag
        /// from battleInfo, so it is built here rather than in InitBattle.
        /// </summary>
        IEnumerator InitInEndFrame()
        {
            yield return new WaitForEndOfFrame();
            binfo = MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo;
            reflector = new ReceiveParamReflector(this, binfo.isSpectator);
            rpPreprocesser = new ReceiveParamPreprocesser(this);
            MonoBehaviourSingleton<SoundManager>.Instance.PlayLoopBGM(BgmPlayType.Battle);
            if (stage3D != null) stage3D.Init(this);
            if (focusSender != null) focusSender.Init(this);
            // Replays are fed by the replay worker and never open the server connection. Live and
            // spectated games start the connector instead, so only one of the two sources feeds
            // ReceiveResponse.
            if (binfo.isReplay)
            {
                reSummonFlag = false;   //summoningを再生しない。
                replayWorker.Init();
            }
            else
            {
                connector.Init(this);
            }
            widgets.yourManaNum.ManaReset();
            widgets.opponentManaNum.ManaReset();
            widgets.abilityPanel.SetSceneWorker(this);
            widgets.mulliganPanel.SetSceneWorker(this);
            widgets.finishPanel.SetSceneWorker(this);
            widgets.cardDetailPanel_R.SetSceneWorker(this);

            // Lets Update start draining any messages that arrived during setup.
            isWaiting = false;
        }

        private void HeaderFooterInit()
        {
            // Runs after the cover change finishes, with a 0.2 second pause. A new battle plays
            // the intro direction, which ends in the mulligan. A resumed battle skips it, restores
            // the time board and mirror, and releases the queue at once.
            Debug.Log("header footer init ");
            //デッキアニメーション移動完了
            LeanTween.delayedCall(0.2f, () =>
             {
                 MonoBehaviourSingleton<BoxController>.Instance.BoxFrameActiveForBattle(false);
                 // reSummonFlag is cleared here so summoning is not replayed at the start of a
                 // fresh battle, just as in replay mode.
                 if (battleData.isBattleStart)
                 {
                     reSummonFlag = false;
                     PlayStartDirects();
                 }
                 else
                 {
                     widgets.timeBoard.ChangePosition(false);
                     widgets.boxWidgets.awMirror.SetMirrorActive(true);
                     isWaiting = false;
                     isEnabledOrbit = true;
                 }
             }
            );
        }

        public float reSummonTime = 5.0f;

        /// <summary>
        /// Cleared for replays and for fresh battle starts. It is left as it was when a battle is
        /// resumed.
        /// </summary>
        public bool reSummonFlag = true;
        /// <summary>
        /// Each frame, turn end availability is refreshed first and then queued messages are
        /// played. Any exception is caught so the loop keeps running. The error dialog's button
        /// calls SendResumeTest, which asks the server to resume the game.
        /// </summary>
        public void Update()
        {
            try
            {
                UpdateFlg();
                PlayFromReceive();
            }
            catch (Exception e)
            {
                Logger.Debug.Log(reflector.debugmsg);
                Logger.Debug.LogError(e.GetType().Name + ":" + e.StackTrace);
                // Release builds show only a generic message; other builds show the exception type
                // and stack trace in the dialog.
                if (SystemSetting.publishType == PublishType.Release)
                {
                    DialogBelt.Create("Client Error", SendResumeTest, string.Empty);
                }
                else
                {
                    DialogBelt.Create(e.GetType().Name + ":" + e.StackTrace, SendResumeTest, string.Empty);
                }
            }
        }

        /// <summary>
        /// Recomputed every frame, so the turn end button is usable only while the UI is in the
        /// Main select timing. For example, after Send sets the timing to None, the next frame
        /// disables it.
        /// </summary>
        public void UpdateFlg()
        {
            isEnabledTurnEnd = (bui.selectTiming == SelectTimingType.Main) ? true : false;
        }

        /// <summary>
        /// Takes the oldest queued message, sets isWaiting and hands the message to the reflector.
        /// Whoever finishes its effect must clear isWaiting to let the next message through. When
        /// the reflector clears it in the same call, the method recurses, so three skippable
        /// messages can all play in one frame.
        /// </summary>
        public void PlayFromReceive()
        {
            if (isWaiting || isForceWaiting) return;
            if (receiveList.Count < 1) return;
            // Set before reflecting so that any nested call made during ReflectData sees the queue
            // as busy and does not reorder messages.
            isWaiting = true;
            ServerToClientParam param = receiveList[0];
            receiveList.Remove(param);
            // The reflector's debug text is logged and then cleared after each message, so each
            // log entry covers one message.
            reflector.ReflectData(param);

            if (!string.IsNullOrEmpty(reflector.debugmsg))
            {
                Logger.Debug.Log(reflector.debugmsg);
                reflector.debugmsg = string.Empty;
            }
            //演出が再生されるときには通らないが、スキップ時にはすぐ次の演出が開始される場合がある為。
            if (!isWaiting)
            {
                // The recursion stops when the queue is empty or a message leaves isWaiting set.
                PlayFromReceive();
            }
        }
        /// <summary>
        /// 共通待機処理（指定した時間の後、isWainitingをoffにする）
        /// </summary>
        /// <returns></returns>
        public IEnumerator CoCommonWait(float duration)
        {
            yield return new WaitForSeconds(duration);
            isWaiting = false;
        }

        /// <summary>
        /// BattleStage3Dから呼び出される。サーバへパラメータ送信を実際に行う。
        /// </summary>
        /// <param name="param"></param>
        public void Send(ClientToServerParam param, bool toInactive = true)
        {
            // The default true sets the select timing to None, which also turns off turn end on
            // the next UpdateFlg. SendChat and SendAutoBattle pass false so the player keeps their
            // current phase.
            if (toInactive)
                bui.selectTiming = SelectTimingType.None;
            CancelSelectMode();
            connector.SendRequest(param);
        }

        /// <summary>
        /// ターンエンド後でも呼ばれたい、ターンエンド時なのでCancelSelectModeは呼ばない
        /// </summary>
        /// <param name="param"></param>
        public void SendWithoutCancel(ClientToServerParam param)
        {
            // Clears the timing like Send but leaves selections, glows and panels as they are,
            // then sends.
            bui.selectTiming = SelectTimingType.None;
            connector.SendRequest(param);
        }

        /// <summary>ターンエンドせずに簡易送信 主に夜天達で使用される</summary>
        public void SendKeepActive(ClientToServerParam param)
        {
            // Changes neither timing nor selection state; it only forwards the request to the
            // connector.
            connector.SendRequest(param);
        }

        /// <summary>
        /// Every message is preprocessed at once on arrival, before it is played. The log keeps
        /// recent messages and drops the oldest when its count is above 20, so it holds at most 21.
        /// The list passed in is copied into the play queue, so later changes to it by the caller
        /// do not reach the queue.
        /// </summary>
        public void ReceiveResponse(List<ServerToClientParam> paramList)
        {
            foreach (ServerToClientParam param in paramList)
            {
                rpPreprocesser.UpdateData(param);
                if (receiveLogList.Count > 20) receiveLogList.RemoveAt(0);
                receiveLogList.Add(param);
            }
            receiveList.AddRange(new List<ServerToClientParam>(paramList));
        }

        public void OnMouseActionOnCard(object sender, DrawnCardEventArgs e)
        {
            bui.OnMouseActionOnCard(e);
        }

        public void OnMouseActionOnPermanent(object sender, DrawnCardEventArgs e)
        {
            bui.OnMouseActionOnPermanent(e);
        }

        /// <summary>
        /// Only hold events on your champion do anything here; taps and other event types are
        /// ignored.
        /// </summary>
        public void OnClickYourChampion(object sender, DrawnCardEventArgs e)
        {
            if (e.type == DrawnCardEventType.Hold)
            {
                ShowRadioChat();
            }
        }

        public void ShowRadioChat()
        {
        }

        /// <summary>
        /// Moves the tutorial on by one step: it drops the current step and runs
        /// DrawnTutorialControl on the remaining list, then fades the right detail panel. There is
        /// no yield, so the body runs as soon as the method is invoked.
        /// </summary>
        private IEnumerator tutorialShowDecision()
        {
            widgets.currentTutorialInfoList.Remove(widgets.currentTutorialInfoList[0]);
            DrawnTutorialControl(widgets.currentTutorialInfoList);
            TweenAlpha.Begin(widgets.cardDetailPanel_R.gameObject, 0.01f, 0.0f);
            return null;
        }

        /// <summary>
        /// 長押し用
        /// </summary>
        /// <param name="card"></param>
        public void ShowCardInfo(CardInfo card, PermanentInfo currentData = null, bool onlyShowAbility = false, DrawnCard drawnCard = null)
        {
            // The cardHandsList field is overwritten with your hand on every call, whichever
            // branch is taken.
            cardHandsList = you.hands;
            bool isYours = false;
            // A card without permanent data is a card in your hand, shown with your hand list and
            // the drawn card. A card with permanent data is on the field, and its owner comes from
            // comparing sides. With no card, the right panel is closed.
            if (card != null && currentData == null)//ハンド
            {
                widgets.cardDetailPanel_L.ClosePanel();
                widgets.cardDetailPanel_R.Show(card, false, null, youSide: true, cardHandsList: you.hands, drawnCard: drawnCard);
            }
            else if (card != null && currentData != null)
            {
                //対象が自分のプレイヤーでもベースでもない場合は、自分のカードだと判別する
                if (you.side == currentData.side)
                {
                    isYours = true;
                }
                widgets.cardDetailPanel_L.ClosePanel();
                widgets.cardDetailPanel_R.Show(card, false, currentData, youSide: isYours, cardHandsList: null, drawnCard: null);
            }
            else
            {
                widgets.cardDetailPanel_R.ClosePanel();
            }
        }

        /// <summary>
        /// Only acts when the current tutorial step asks for a long tap. The first long tap shows
        /// the card and starts a timer; after TUTORIAL_LONGTAP_SKIPTIME the step advances through
        /// tutorialShowDecision. Later taps in the same step show the card but start no new timer.
        /// </summary>
        private void tutorialPressHold(CardInfo card)
        {
            if (widgets.currentTutorialInfoList != null && widgets.currentTutorialInfoList.Count > 0)
            {
                if (widgets.currentTutorialInfoList[0].longtapFlag == 1)
                {
                    widgets.cardDetailPanel_R.Show(card, false, null, youSide: true, cardHandsList: null, drawnCard: null);
                    if (!widgets.currentTutorialInfoList[0].isFirstTap)
                    {
                        widgets.currentTutorialInfoList[0].isFirstTap = true;
                        LeanTween.delayedCall(TUTORIAL_LONGTAP_SKIPTIME, () =>
                        {
                            // Stopping by name before starting avoids two advances running at
                            // once.
                            StopCoroutine("tutorialShowDecision");
                            StartCoroutine("tutorialShowDecision");
                        }
                    );
                    }
                }
            }
        }

        /// <summary>
        /// Works like ShowCardInfo, except that a champion on the field is shown only when the
        /// right detail panel is already active in the hierarchy. Otherwise the call does nothing.
        /// </summary>
        public void ShowChampionInfo(ChampionInfo card, PermanentInfo currentData = null, bool onlyShowAbility = false)
        {
            bool isYours = false;

            if (card != null && currentData == null)//ハンド
            {
                widgets.cardDetailPanel_L.ClosePanel();
                widgets.cardDetailPanel_R.Show(card, false, null, youSide: true);
            }
            else if (card != null && currentData != null)
            {
                //対象が自分のプレイヤーでもベースでもない場合は、自分のカードだと判別する
                if (you.side == currentData.side)
                {
                    isYours = true;
                }
                if (widgets.cardDetailPanel_R.gameObject.activeInHierarchy)
                {
                    widgets.cardDetailPanel_L.ClosePanel();
                    widgets.cardDetailPanel_R.Show(card, false, currentData, youSide: isYours);
                }
            }
            else
            {
                widgets.cardDetailPanel_R.ClosePanel();
            }
        }

        /// <summary>
        /// Shows at most three of your enchantments: the first in the left panel, the second in the
        /// center and the third in the right. Each panel is also given the total count. With five
        /// enchantments, the first three are shown and num is 5. Hiding closes all three panels.
        /// </summary>
        public void ShowEnchantInfoes(bool isVisible)
        {
            int num = battleData.you.enchantParamList.Count;
            if (isVisible)
            {
                if (battleData.you.enchantParamList.Count >= 1)
                {
                    widgets.cardDetailPanel_L.setEnchant(battleData.you.enchantParamList[0].mid, num, "L");
                    widgets.cardDetailPanel_L.Show(battleData.you.enchantParamList[0].mid, false);
                }
                if (battleData.you.enchantParamList.Count >= 2)
                {
                    widgets.cardDetailPanel_C.setEnchant(battleData.you.enchantParamList[1].mid, num, "C");
                    widgets.cardDetailPanel_C.Show(battleData.you.enchantParamList[1].mid, false);
                }
                if (battleData.you.enchantParamList.Count >= 3)
                {
                    widgets.cardDetailPanel_R.setEnchant(battleData.you.enchantParamList[2].mid, num, "R");
                    widgets.cardDetailPanel_R.Show(battleData.you.enchantParamList[2].mid, false);
                }
            }
            else
            {
                widgets.cardDetailPanel_L.ClosePanel();
                widgets.cardDetailPanel_C.ClosePanel();
                widgets.cardDetailPanel_R.ClosePanel();
            }
        }

        /// <summary>
        /// Shows the given enchantment in the center panel for one second, then closes it. Nothing
        /// is shown if any of the three panels has an alpha above zero, so an open detail view is
        /// not covered.
        /// </summary>
        public void ShowActivateEnchantInfo(int mid = 0)
        {
            UIPanel left = widgets.cardDetailPanel_L.gameObject.GetComponent<UIPanel>();
            UIPanel center = widgets.cardDetailPanel_C.gameObject.GetComponent<UIPanel>();
            UIPanel right = widgets.cardDetailPanel_R.gameObject.GetComponent<UIPanel>();
            //どれか一つ開いていたら押さない
            if ((left.alpha > 0f) || (center.alpha > 0f) || (right.alpha > 0f))
            {
                return;
            }
            widgets.cardDetailPanel_C.Show(mid, false);
            LeanTween.delayedCall(1f, () => {
                widgets.cardDetailPanel_C.ClosePanel();
            });
        }

        public void SetChatNumber(bool isMine, int number)
        {
        }

        public void OnClickDetailPanel()
        {
            bui.OnClickDetailPanel();
        }

        /// <summary>
        /// DialogHistoryのファクトリ呼び出し
        /// </summary>
        public void OnClickHistory()
        {
            DialogHistory.Create();
        }

        /// <summary>
        /// Marks a one second window after confirm. OnClickTurnEnd reports a turn end that comes
        /// inside that window, but still carries it out.
        /// </summary>
        public void OnClickConfirm()
        {
            quickTurnEnd = true;
            bui.OnClickConfirm();
            StartCoroutine(quickTurnEndTime());
        }

        public IEnumerator quickTurnEndTime()
        {
            yield return new WaitForSeconds(1f);
            quickTurnEnd = false;
        }

        public void OnClickTurnEnd()
        {
            // In a tutorial, turn end is blocked until a tutorial step of target type 5 has set
            // turnEndFlag to 1.
            if (widgets.turnEndFlag == 0 && binfo.tutorialFlag == 1)
            {
                return;
            }
            if (!isEnabledTurnEnd)
                return; //ボタンを押せないとき

            MonoBehaviourSingleton<TutorialController>.Instance.TutorialAllActiveChange(false);
            // Only logs and reports the case; the turn end still goes ahead.
            if (quickTurnEnd == true)
            {
                Debug.LogWarning("ERROR(DEBUG) : Mulligan immediately after turn end");
                MonoBehaviourSingleton<ErrorManager>.Instance.SendError("ERROR(DEBUG) : Mulligan immediately after turn end");
            }
            bui.OnClickTurnEnd();
        }

        /// <summary>
        /// Sent when the time board runs out. It goes through Send, so the select state is cleared
        /// and the request carries the current turn with the timeout flag set.
        /// </summary>
        public void ForcedTurnEndByTimeBoard()
        {
            ClientToServerParam param = new ClientToServerParam(ClientToServerHeader.TurnEnd);
            param.turn = turn;
            param.timeoutFlag = 1;
            Send(param);
        }

        public void FinishPlayCard()
        {
            bui.FinishPlayCard();
        }

        public void FinishAbilityEffect()
        {
            bui.FinishAbilityEffect();
        }

        /// <summary>
        /// Gambit battles get their own menu, which offers only concede. Other battles also offer
        /// auto battle and resume.
        /// </summary>
        public void OnClickBack()
        {
            if (binfo.battle_type == BattleType.Gambit)
            {
                DialogMenuGambit.Create(Concede, this);
            }
            else
            {
                DialogMenuBattle.Create(Concede, SendAutoBattle, SendResumeTest, this);
            }
        }

        /// <summary>
        /// Checked in order: replay, dummy, spectator, then player. The first three leave at once
        /// without telling the server; a spectator also shuts down the connector. A player is asked
        /// to confirm, and nothing happens once the battle has finished.
        /// </summary>
        public void Concede()
        {
            if (binfo.isReplay)
            {
                MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.BattleReplay, 0.5f);
                return;
            }
            if (binfo.isDummy)
            {
                MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.MainMenu, 0.5f);
                return;
            }
            if (binfo.isSpectator)
            {
                MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.MainMenu, 0.5f);
                connector.OnDestroy();
                return;
            }
            if (!isFinish)
            {
                DialogTwoButton.Create("Any matches in progress will be forfeited. Are you sure you want to quit?", OnOutGame, null);
            }
        }
        /// <summary>
        /// Plays the box end animation, then sends the concede request through Send, which clears
        /// the current selection.
        /// </summary>
        public void OnOutGame()
        {
            ClientToServerParam param = new ClientToServerParam(ClientToServerHeader.Concede);
            MonoBehaviourSingleton<BoxController>.Instance.BattleEndAnimator();
            Send(param);
            isOutGame = true;
        }

        //ラジオチャット
        public void SendChat(int number)
        {
            // Sent with toInactive false, so picking a chat message keeps the current phase, but
            // the current selection is still cancelled.
            ClientToServerParam param = new ClientToServerParam(ClientToServerHeader.RadioChat);
            param.chat_number = number;
            Send(param, false);
        }

        public void SetFocus(int type, int id)
        {
            focusSender.SetFocus(type, id);
        }

        /// <summary>
        /// The dialog's button calls OnClickResend, which has the connector resend.
        /// </summary>
        public void ShowResendWindow()
        {
            DialogBelt.Create("Network is not connected.", OnClickResend, string.Empty);
        }
        public void ShowHeaderFooter()
        {
            ShowHeader(true);
            ShowFooter(true);
        }
        private void ShowHeader(bool isShow)
        {
            if (widgets.header == null) return;
            // Shown means moved to the local origin. Hidden moves the header up by 0.08 and the
            // footer down by 0.02, each over one second.
            Vector3 v = (isShow) ? new Vector3(0.0f, 0.0f, 0.0f) : new Vector3(0.0f, 0.08f, 0.0f);
            LeanTween.moveLocal(widgets.header, v, 1.0f).setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);
        }

        private void ShowFooter(bool isShow)
        {
            if (widgets.footer == null) return;
            Vector3 v = (isShow) ? new Vector3(0.0f, 0.0f, 0.0f) : new Vector3(0.0f, -0.02f, 0.0f);
            LeanTween.moveLocal(widgets.footer, v, 1.0f).setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);
        }


        public void OnClickResend()
        {
            connector.Resend();
        }

        /// <summary>
        /// Asks the connector to resume from 0 unless the battle has finished. The client error
        /// dialog and the battle menu both use it.
        /// </summary>
        public void SendResumeTest()
        {
            if (!isFinish)
                connector.SendResume(0);
        }

        public void SendAutoBattle()
        {
            if (!isFinish)
            {
                ClientToServerParam param = new ClientToServerParam(ClientToServerHeader.AutoBattle);
                Send(param, false);
            }
        }

        /// <summary>
        /// Takes effect only once. Without a loading worker it only records completion; with one,
        /// it starts the worker's completion coroutine on this object.
        /// </summary>
        public void DoneInit()
        {
            if (isDoneInit) return;
            if (_loading == null)
            {
                isDoneInit = true;
                return;
            }
            isDoneInit = true;
            StartCoroutine(_loading.OnDoneInit());
        }
        /// <summary>
        /// Releases both players' permanent status, disables the 3D stage camera and clears all
        /// enchantment effects.
        /// </summary>
        public void ResetParamOnExit()
        {
            
            battleData.you.ReleasePermanentStatus();
            battleData.opponent.ReleasePermanentStatus();
            Transform ground = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.ground.transform;
            stage3D.widgets.camera.enabled = false;
            widgets.enchantController.ClearAll();

        }

        /// <summary>
        /// UI解放
        /// </summary>
        public void OnExit()
        {
            // Teardown order: the slots are flushed and both players released while the loaded
            // parts still exist; the click delegates are removed; then the four loaded parts and
            // this object are destroyed. The parts are separate objects, so they have to be
            // destroyed here explicitly.
            widgets.characterSlot.Flush();
            battleData.you.Release();
            battleData.opponent.Release();
            // The trigger fields are null if InitBattle never ran, so each removal is guarded.
            if (groundTrigger != null)
                EventDelegate.Remove(groundTrigger.onClick, OnClickGround);
            if (farGroundTrigger != null)
                EventDelegate.Remove(farGroundTrigger.onClick, OnClickGround);
            if (mirrorTrigger != null)
                EventDelegate.Remove(mirrorTrigger.onClick, OnClickMirror);
            Destroy(widgets.battleBottoms.gameObject);
            Destroy(widgets.handConsole.gameObject);
            Destroy(widgets.timeBoard.gameObject);
            Destroy(widgets.awBody.gameObject);
            Destroy(this.gameObject);
        }

        public void OnClickBlackWall()
        {
        }

        public void OnClickPositionSlot(PlaceMarker marker)
        {
            bui.OnClickPositionSlot(marker);
        }

        /// <summary>
        /// Ground clicks are ignored until the opening sequence has enabled orbit and after
        /// CloseBattle has turned it off.
        /// </summary>
        private void OnClickGround()
        {
            if (!isEnabledOrbit)
            {
                return;
            }
            bui.OnClickGround();
        }

        private void OnClickMirror()
        {
            if (!isEnabledOrbit)
            {
                return;
            }
            bui.OnClickMirror();
        }

        public void ToggleConfirmButton(bool b)
        {
            subscene.ToggleConfirmButton(b);
        }

        /// <summary>
        /// 指示状態と指定対象が解除されたことを示す状態を初期状態に戻すだけの関数
        /// </summary>
        public void CancelSelectMode(bool returnToHand = false, bool disCardPanelNotClose = false)
        {
            // Clears the sub timing, both selections, slot highlights, permanent glows, the
            // ability panel and the playable card marks, and puts the hand back in place. It
            // leaves the main select timing alone.
            bui.selectSubTiming = SelectTimingType.None;
            // Only when a card play from hand is cancelled is the playing card dropped and its
            // effect cleared, so that the card goes back to the hand.
            if (returnToHand == true)
            {
                //手札からカード出す行為キャンセル時のみ手札に戻してメイン行為に移る
                bui.playingCard = null;
                widgets.yourHands.MakeEffect(null);
            }
            bui.selectedPermanent = null;
            bui.selectedAbility = null;
            widgets.characterSlot.ResetAll();
            util.HidePermanentGlowExcludeSelected();
            widgets.abilityPanel.SetPanelActive(false);
            widgets.yourHands.TogglePlayableCards(false);
            widgets.yourHands.DisplaceHandPosition(true); // 取り敢えずカードのフォーカスを消してみる
            //アイコンを押した時にたまに起きる詳細が閉じる事件への対応
            if (!disCardPanelNotClose)
                widgets.ssWidgets.discardPanel.ClosePanel();
        }

        public void CancelSelectModeAndToMainPhase()
        {
            // CancelSelectMode turns playable card marks off, so they are turned back on only
            // after the timing is set to Main. Passing true for the second flag keeps the discard
            // panel open.
            CancelSelectMode(true, true);
            bui.selectTiming = SelectTimingType.Main;
            bui.selectSubTiming = SelectTimingType.None;
            widgets.yourHands.TogglePlayableCards(true);
        }

        /// <summary>
        /// Used only for a fresh battle start. OnEndInitDirection runs when the intro direction
        /// finishes.
        /// </summary>
        private void PlayStartDirects()
        {
            widgets.boxWidgets.initDirectionController.Play(OnEndInitDirection);
        }

        private void OnEndInitDirection()
        {
            widgets.boxWidgets.awMirror.SetMirrorActive(true);
            // After a further half second the UI enters the mulligan timing, the queue is released
            // and ground clicks are enabled, in that order.
            LeanTween.delayedCall(0.5f, () =>
            {
                bui.selectTiming = SelectTimingType.Mulligan;
                isWaiting = false;
                isEnabledOrbit = true;
            }
        );
        }
        /// <summary>
        /// Forwards to the preprocessor, which owns the delayed main phase handling.
        /// </summary>
        public void DelayedExecMain(ServerToClientParam param)
        {
            rpPreprocesser.DelayedExecMain(param);
        }

        /// <summary>
        /// Stored in the preprocessor, not in this class, so reading or writing it needs
        /// rpPreprocesser from InitInEndFrame.
        /// </summary>
        public bool preExecMain
        {
            get
            {
                return rpPreprocesser.preExecMain;
            }
            set
            {
                rpPreprocesser.preExecMain = value;
            }
        }

        /// <summary>
        /// Ends the battle visually: input is disabled, statues and effects are cleared, both hands
        /// are reset without needing a receiver, the time board ends and the box frame returns. Two
        /// seconds later the scene changes.
        /// </summary>
        public void CloseBattle()
        {
            isEnabledOrbit = false;

            stage3D.PlayAllStatueDisappear();
            widgets.characterSlot.ResetNegativeParticle();
            widgets.yourHands.SendMessage("ResetParamOnExit", SendMessageOptions.DontRequireReceiver);
            widgets.opponentHands.SendMessage("ResetParamOnExit", SendMessageOptions.DontRequireReceiver);
            widgets.timeBoard.EndBattle();
            widgets.boxWidgets.awMirror.SetMirrorActive(false);
            MonoBehaviourSingleton<BoxController>.Instance.BoxFrameActiveForBattle(true);
            LeanTween.delayedCall(2.0f, () =>
                {
                    // The next scene is chosen in order of priority: replay list, then gambit,
                    // then tutorial, and the main menu otherwise. A replay of a gambit battle
                    // therefore goes back to the replay list.
                    if (binfo.isReplay)
                    {
                        MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.BattleReplay, 0.5f);
                    }
                    else if (binfo.gambitHeBotton)
                    { 
                        MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.GamBit, 0.5f);
                    }
                    else if (binfo.tutorialFlag == 1)
                    {
                        MonoBehaviourSingleton<TutorialController>.Instance.TutorialAllActiveChange(false);
                        MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.Tutorial, 0.5f);
                    }
                    else
                    {
                        MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.MainMenu, 0.5f); 
                    }
                }
                );
        }

        /// <summary>
        ///   チュートリアル制御
        /// </summary>
        /// 

        public void DrawnTutorialControl(List<TutorialInfo> tutorialData)
        {
            // Every call first clears the previous step's arrow target, turn end flag, ability id
            // and text, so an empty list or a non-tutorial battle just removes guidance.
            widgets.currentTutorialInfoList = tutorialData;
            TutorialController.Instance.DeleteBattleTarget();
            widgets.turnEndFlag = 0;
            widgets.tutorialAbilityId = 0;
            ResetTutorialText();

            // Only the first entry of the list is acted on; later entries wait until
            // tutorialShowDecision removes the ones before them.
            if (tutorialData != null && binfo.tutorialFlag == 1)
            {
                if (tutorialData.Count > 0)
                {
                    _tutorialInfo = tutorialData[0];
                    switch (tutorialData[0].targetType)
                    {
                        // Type 1 points at a card by id: a permanent on the field is preferred,
                        // and a card in hand is used only if no permanent matches. If neither
                        // exists, no arrow target is set.
                        case 1:
                            if (battleData.GetPermanentByDcid(tutorialData[0].targetValue) != null)
                            {
                                TutorialController.Instance.SetArrowTarget(battleData.GetPermanentByDcid(tutorialData[0].targetValue).gameObject);
                            }
                            else if (battleData.GetHandsCard(tutorialData[0].targetValue) != null)
                            {
                                TutorialController.Instance.SetArrowTarget(battleData.GetHandsCard(tutorialData[0].targetValue).gameObject);
                            }
                            break;
                        // Type 2 points at one of your field positions and stores it. Positions
                        // count from 1, so a target value of 1 uses the first entry of
                        // YourPosDefs.
                        case 2:
                            Vector3 pos;
                            pos = PermanentPositionDefs.YourPosDefs[tutorialData[0].targetValue - 1];
                            TutorialController.Instance.SetArrowTarget(null, pos);
                            widgets.tutorialTargetPosition = tutorialData[0].targetValue;
                            break;
                        // Type 3 points at your area, the enemy area or the center for values 1, 2
                        // or 3. Any other value sets no target.
                        case 3:
                            if (tutorialData[0].targetValue == 1)
                            {
                                TutorialController.Instance.SetArrowTarget(null, yourArea);
                            }
                            else if (tutorialData[0].targetValue == 2)
                            {
                                TutorialController.Instance.SetArrowTarget(null, enemyArea);
                            }
                            else if (tutorialData[0].targetValue == 3)
                            {
                                TutorialController.Instance.SetArrowTarget(null, centerArea);
                            }
                            break;
                        // Type 5 points at the time board's light button and sets turnEndFlag, the
                        // only case here that lets OnClickTurnEnd act in a tutorial.
                        case 5:
                            TutorialController.Instance.SetArrowTarget(null, widgets.timeBoard.widgets.lightButton.gameObject.transform.position, true, true);
                            widgets.turnEndFlag = 1;
                            break;
                        // Type 4 stores an ability id for other code to read; no arrow target is
                        // set.
                        case 4:
                            widgets.tutorialAbilityId = tutorialData[0].targetValue;
                            break;
                        // Type 0 returns at once, so that step gets no text and no arrow. Unlisted
                        // types set nothing but still show text.
                        case 0:
                            return;
                    }

                    //↓テキスト表示メソッド
                    FollowingutorialText(tutorialData[0].textList);
                    // Long tap steps get the long arrow animation; all other steps get the short
                    // one.
                    if (tutorialData[0].longtapFlag == 1)
                    {
                        TutorialController.Instance.ChangeArrowAnimation(TutorialController.arrowAmimType.Long);
                    }
                    else
                    {
                        TutorialController.Instance.ChangeArrowAnimation(TutorialController.arrowAmimType.Short);
                    }
                    //テキスト列にテキストが無い場合だけアームを表示 あれば追従の管轄へ
                    if (tutorialData[0].textList.Count == 0)
                    {
                        // The arrow is shown here only when the step has no text. With text, the
                        // text follow logic takes over.
                        TutorialController.Instance.ArrowActiveChange(true);
                    }
                }
            }
        }

        /// <summary>
        /// Waits 1.5 seconds while the start-of-turn widget is active so the text does not overlap
        /// it, otherwise none. The label shows the first text entry, and the whole list is passed
        /// to the follow logic. An empty list is still passed on, but the label stays as it was.
        /// </summary>
        public void FollowingutorialText(List<TextInfo> text)
        {
            float startDelay = 0;
            if (subscene.widgets.startTurnWidget.gameObject.activeInHierarchy)
            {
                startDelay = 1.5f;
            }
            //チュートリアルテキストの展開
            LeanTween.delayedCall(startDelay, () =>
            {
                if (text.Count <= 0)
                {
                    TutorialController.Instance.TextFollowingActive(text);
                }
                else
                {
                    //テキスト表示(必要なら）
                    TutorialController.Instance.tutorialLabel.gameObject.SetActive(true);
                    TutorialController.Instance.tutorialLabelText.text = text[0].text;
                    TutorialController.Instance.TextFollowingActive(text);
                }
            }
        );

        }

        public void ResetTutorialText()
        {
            //コチラを削除するとスタック型情報になるので、削除しない方がいいです
            TutorialController.Instance.tutorialLabelText.text = string.Empty;
            TutorialController.Instance.tutorialLabel.gameObject.SetActive(false);
        }
        /// <summary>
        /// Outside replay mode the only effect is to clear isForceWaiting. In a replay, pending
        /// messages are dropped before the worker resets, so old messages are not played after the
        /// seek.
        /// </summary>
        public void SeekReplayTurn(int toTurn)
        {
            if (!binfo.isReplay)
            {
                isForceWaiting = false;
                return;
            }
            receiveList.Clear();
            replayWorker.ResetByTurn(toTurn);
        }

        //チュートリアルで特殊ステージの情報を戦闘から伝えるための処理
        public void IsWaitingFalse(int index)
        {
            // Releases the queue only for an index at least as high as the last one seen, and
            // records it. With isIndex at 3, a call with 2 is ignored and a call with 3 or 4
            // releases the wait.
            if (isIndex <= index)
            {
                isWaiting = false;
                isIndex = index;
            }
        }
        public int paramIndex = 0;
        /// <summary>
        /// The highest index accepted so far by IsWaitingFalse. Lower indices are ignored.
        /// </summary>
        public int isIndex = 0;

        //カード長押し1秒で消すやつ
        public void TutorialLongTapExitLabel(bool timerStart)
        {
            // Started and stopped by name, so releasing the tap before one second cancels the
            // hide.
            if (timerStart)
            {
                StartCoroutine("LongTapExitLabel");
            }
            else
            {
                StopCoroutine("LongTapExitLabel");
            }
        }
        /// <summary>
        /// Hides the tutorial arrow after a one second hold.
        /// </summary>
        private IEnumerator LongTapExitLabel()
        {
            yield return new WaitForSeconds(1);
            TutorialController.Instance.ArrowActiveChange(false);
        }

        /// <summary>
        /// True only during the one second after OnClickConfirm; OnClickTurnEnd reads it.
        /// </summary>
        public bool quickTurnEnd = false;
        /// <summary>
        /// Holds the serialized scene references. Most properties forward to the four parts loaded
        /// by InitObjects or to the box and sub scene widgets, so they are valid only after those
        /// are set.
        /// </summary>
        [Serializable]
        public class Widgets
        {
            public BattleBottoms battleBottoms;
            public AnotherWorldBody awBody;
            public TimeBoardController timeBoard;
            public HandConsole handConsole;
            public BoxController.Widgets boxWidgets;
            public BattleStageSubScene.Widgets ssWidgets;
            public GameObject guardParent;
            public GameObject shieldPrefab;
            /// <summary>
            /// Zero blocks turn end in a tutorial; DrawnTutorialControl sets it to 1 for target
            /// type 5 and back to 0 for every other step.
            /// </summary>
            public int turnEndFlag = 0;
            public int tutorialTargetPosition = 0;
            public int tutorialAbilityId = 0;
            public List<TutorialInfo> currentTutorialInfoList;

            /// <summary>
            /// Header and footer come from the box controller, which InitBattle assigns.
            /// </summary>
            public GameObject footer { get { return boxWidgets.footer; } }
            public GameObject header { get { return boxWidgets.header; } }
            public UILabel systemMessage { get { return ssWidgets.systemMessage; } }
            public MulliganPanel mulliganPanel { get { return ssWidgets.mulliganPanel; } }
            public SelectAbilityPanel abilityPanel { get { return ssWidgets.abilityPanel; } }
            public BattleFinishPanel finishPanel { get { return ssWidgets.finishPanel; } }
            public CardDetailPanel cardDetailPanel_R { get { return ssWidgets.cardDetailPanel_R; } }
            public CardDetailPanel cardDetailPanel_C { get { return ssWidgets.cardDetailPanel_C; } }
            public CardDetailPanel cardDetailPanel_L { get { return ssWidgets.cardDetailPanel_L; } }
            public UILabel selectMessage { get { return ssWidgets.selectMessage; } }
            public UIButton selectConfirmBtn { get { return ssWidgets.selectConfirmBtn; } }
            /// <summary>
            /// Read through the bottoms part, so these return nothing usable until
            /// OnCompleteLoadBottoms has run.
            /// </summary>
            public GridCharacterSlot characterSlot { get { return battleBottoms.wgt.characterSlot; } }
            public BattlePlaceHolder placeHolder { get { return battleBottoms.wgt.battlePlaceHolder; } }
            public EnchantController enchantController { get { return battleBottoms.wgt.enchantController; } }
            public GuardEffectController guardEffectController { get { return battleBottoms.wgt.guardEffectController; } }
            public GameObject character { get { return battleBottoms.wgt.character; } }
            public GameObject defaultGround { get { return battleBottoms.wgt.defaultGround; } }
            /// <summary>
            /// Opponent-side parts come from the world body loaded first in the chain.
            /// </summary>
            public CustomCardGrid3D opponentHands { get { return awBody.wgt.opponentHands; } }
            public Mana3D opponentManaNum { get { return awBody.wgt.opponentManaNum; } }
            public Transform opponentReturnHandTrans { get { return awBody.wgt.opponentReturnHandTrans; } }
            public RadioChat radioChat { get { return ssWidgets.radioChat; } }
            /// <summary>
            /// Your hand, mana, mirror and deck gems come from the hand console loaded third in the
            /// chain.
            /// </summary>
            public CustomCardGrid3D yourHands { get { return handConsole.wgt.yourHands; } }
            public Mana3D yourManaNum { get { return handConsole.wgt.yourManaNum; } }
            public GameObject consoleMirror { get { return handConsole.wgt.consoleMirror; } }
            public Animator consoleMirrorAnim { get { return handConsole.wgt.consoleMirrorAnim; } }
            public Transform yourReturnHandTrans { get { return handConsole.wgt.yourReturnHandTrans; } }
            public InitDeckGemsController initDeckGemsController { get{ return handConsole.wgt.initDeckGemsController; } }
        }

        /// <summary>
        /// Serialized holder for the object pool used for status objects.
        /// </summary>
        [Serializable]
        public class Pools
        {
            public Zallezo.ObjectPool statusPool;
        }
    }
}
