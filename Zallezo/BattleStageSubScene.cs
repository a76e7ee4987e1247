/*
 * Runs the battle sub-scene's 2D UI: it loads the 3D BattleStage, links it to this scene's widgets
 * and pools, forwards button and chat events to it, and drives replay controls. Loading is
 * asynchronous. Init requests the stage, OnCompleteLoadStage calls scene.InitObjects, and
 * InitAfterLoad finishes the wiring before calling base.Init, so scene is null until that chain
 * ends. In a replay, endTurn is the count of notices with header 21. Seeking uses currentTurn when
 * it is nonzero, or otherwise the private _toTurn and _currentTrun pair kept by CurrentTurnZERO.
 * Pausing is done through scene.isForceWaiting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace Zallezo
{
    public class BattleStageSubScene : SubScene
    {
        [Serializable]
        public class Widgets
        {
            public UILabel yChampNameLabel;
            public UILabel oChampNameLabel;
            public UILabel yChampName;
            public UILabel oChampName;
            public UILabel yChampFactionLabel;
            public UILabel oChampFactionLabel;
            public UILabel yUserName;
            public UILabel oUserName;
            public UILabel yRatingLabel;
            public UILabel oRatingLabel;
            public UISprite playTurnSprite;
            public UILabel playTurnLabel;

            public UILabel      systemMessage;
            public StartTurnWidget startTurnWidget;
            public UIPanel      confirmButtonPanel;
            public MulliganPanel     mulliganPanel;
            public DiscardPanel discardPanel;
            public SelectAbilityPanel abilityPanel;
            public BattleFinishPanel finishPanel;
	        public CardDetailPanel cardDetailPanel_R;
            public CardDetailPanel cardDetailPanel_C;
            public CardDetailPanel cardDetailPanel_L;
            public LibraryPanel libraryPanel;
            public RadioChat    radioChat;
            public UILabel radiomesseage;
            public UIPanel radiomesseagepanel;
            public EyeIcon eyeIcon;

            public GameObject   permanentStatus;

            public UILabel      selectMessage;
            public UIButton     selectConfirmBtn;
            public UISprite     effectLightSprite;
            public UISprite vsSprite;

            public UILabel YouNameLabel;
            public UILabel OpponentNameLabel;

            public GameObject YouName;
            public GameObject OpponentName;

        }
        /// <summary>
        /// Captured in InitAfterLoad and restored at the start of every MoveRadioMessage so
        /// repeated animations start from the same place.
        /// </summary>
        private Vector3         radioDefultPosition;

        public BattleStage.Pools      pools;
        public Widgets      widgets = new Widgets();

        [HideInInspector]
        public BattleStage      scene;
        BattleConnector             _connector;
        FocusSender                 _focusSender;
        public bool isEnableTurnEnd;
        /// <summary>
        /// Used only while currentTurn is 0, as the turn that back and forward steps seek to.
        /// </summary>
        private int _currentTrun = 1;
        public bool drawWait = true;

        public BattleInfo binfo;
        public GameObject ReplayButton;
        public UISprite MenuButton;

        public UILabel TurnLabel;
        public UIWidget HedarSwitching;
        public UISlider turnSlider;
        /// <summary>
        /// Compared on release to tell a drag from a plain tap on the slider thumb.
        /// </summary>
        public float beforePressSliderValue;
        /// <summary>
        /// Set in Init as the number of replay notices with header 21.
        /// </summary>
        public int endTurn;
        /// <summary>
        /// Init resets this to 0 for replays. Back and forward change it only when it is already
        /// nonzero.
        /// </summary>
        public int currentTurn;

        public GLStandardButton play;
        public GLStandardButton stop;
        /// <summary>
        /// Makes OnReplayClose start its close coroutine at most once.
        /// </summary>
        bool isReplayClick;


        int currentTextTurn;

        public BattleConnector connector
        {
            get
            {
                // Fetched lazily from the same GameObject and cached after the first non-null
                // result.
                if (_connector == null) _connector = gameObject.GetComponent<BattleConnector>();
                return _connector;
            }
        }

        public FocusSender focusSender
        {
            get
            {
                if (_focusSender == null) _focusSender = gameObject.GetComponent<FocusSender>();
                return _focusSender;
            }
        }

        public override void Init()
        {
            // battleInfo must be filled before this sub-scene initialises.
            binfo = MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo;
            if (binfo.isReplay)
            {
                HedarSwitching.gameObject.SetActive(true);
                endTurn = 0; currentTurn = 0;
                for (int i = 0; i < binfo.replayData.noticelist.Count;i++) 
                {
                    if (binfo.replayData.noticelist[i].header == 21)
                    {
                        endTurn++;
                    }
                }
                ReplayButton.gameObject.SetActive(true);
                // With currentTurn 0 the header shows "0 / endTurn".
                UpdateReplayHeader();
            }
            else
            {
                HedarSwitching.gameObject.SetActive(false);
                ReplayButton.gameObject.SetActive(false);
            }

            // Continues in OnCompleteLoadStage once the stage object is loaded.
            MonoBehaviourSingleton<SubSceneManager>.Instance.LoadOptionPartsInstance(OptionPartsType.BattleStage, OnCompleteLoadStage);
        }
        private void OnCompleteLoadStage(GameObject obj)
        {
            scene = obj.GetComponent<BattleStage>();
            scene.InitObjects(InitAfterLoad);

        }

        private void InitAfterLoad()
        {
            // Registers the stage globally. BattleStagePlayer.Release and ReleasePermanentStatus
            // reach the pools through this reference.
            MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.battleStage = scene;
            scene.subscene = this;
            scene.widgets.ssWidgets = widgets;
            // The stage and this sub-scene share one status pool.
            scene.pools.statusPool = pools.statusPool;
            scene.stage3D.widgets.permanentStatus = widgets.permanentStatus;
            scene.widgets.yourHands.scene = scene;
            scene.widgets.opponentHands.GetComponent<CustomCardGrid3D>().scene = scene;
            MonoBehaviourSingleton<BoxController>.Instance.widgets.initDirectionController.SetSS(this);
            widgets.radiomesseage = MonoBehaviourSingleton<BoxController>.Instance.widgets.RadioChat;
            widgets.radiomesseagepanel = MonoBehaviourSingleton<BoxController>.Instance.widgets.RadioMessagePanel;
            // Read here because the radio panel is only known after the two assignments above.
            radioDefultPosition = widgets.radiomesseagepanel.transform.localPosition;
            scene.gameObject.SetActive(true);
            // Header and footer are hidden half a second after the stage is shown, not
            // immediately.
            LeanTween.delayedCall( 0.5f, ()=>{
                MonoBehaviourSingleton<HeaderController>.Instance.isVisible = false;
                MonoBehaviourSingleton<FooterController>.Instance.isVisible = false;
            });
            // base.Init runs last, after all links to the stage are in place.
            base.Init();
        }

        public void OnConfirmBtnClick()
        {
            scene.OnClickConfirm();
        }

        public void FinishPlayCard()
        {
            scene.FinishPlayCard();
        }
        public void FinishAbilityEffect()
        {
            scene.FinishAbilityEffect();
        }
        public void OnClickDetailpanel()
        {
            scene.OnClickDetailPanel();
        }
        public void OnDestroy()
        {
            ClearBattle();
        }
        public void OnDisable()
        {
            LoadingCircle.Stop(true);
        }
        public void SendAutoBattle()
        {
            scene.SendAutoBattle();
        }

        public void Test_GetFreeCard()
        {
        }
        public void SendChat(int number)
        {
            scene.SendChat(number);
        }

        public void OnSendChat(UILabel obj)
        {
            // The label's GameObject name must be a plain integer; otherwise int.Parse throws a
            // FormatException.
            scene.SendChat(int.Parse(obj.name));
        }

        void Update()
        {
            if (scene != null)
            {
                // Mirrors the stage's flag every frame once the stage has loaded.
                isEnableTurnEnd = scene.isEnabledTurnEnd;
            }
        }

        private void ClearBattle()
        {
            scene.ResetParamOnExit();
        }
        
        public void OnClickMenu()
        {
            // In a replay, opens the deck dialog. Otherwise, if a stage is registered, it turns
            // off tutorial objects and lets the stage handle the back action.
            widgets.libraryPanel.HidePanel();
            if ( binfo.isReplay )
            {
                MonoBehaviourSingleton<ApplicationModel>.Instance.replayGeneral = binfo.replayGeneral;
                DialogReplayDeckCard.Create();
            }
            else if ( MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.battleStage != null )
            {
                MonoBehaviourSingleton<TutorialController>.Instance.TutorialAllActiveChange(false);
                MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.battleStage.OnClickBack();
            }
            
        }

        public void OnClickButtonVfx()
        {
        }

        public void OnClickTestVFX()
        {
        }

        public void OnReplayClose()
        {
            if (!isReplayClick)
            {
                isReplayClick = true;
                LoadingCircle.Play(true);
                // Pauses replay playback before closing so the stage can settle.
                scene.isForceWaiting = true;
                DialogBattleFinish.Complete();
                StartCoroutine(ReplayBattleClose());
            }
        }

        IEnumerator ReplayBattleClose()
        {
            yield return StartCoroutine(ReplayBattleCloseWait());

        }
        IEnumerator ReplayBattleCloseWait()
        {
            // Polls once per frame until the stage stops waiting, then closes the battle and hides
            // the loading circle.
            while (scene.isWaiting)
            {
                yield return null;
            }
            MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.battleStage.CloseBattle();
            LoadingCircle.Stop(true);
        }

        public void OnClickPlay()
        {
            scene.isForceWaiting = false;
            play.gameObject.SetActive(false);
            stop.gameObject.SetActive(true);
            // Resuming playback clears the flag set by stepping while paused.
            if (replayStop) replayStop = false;
        }

        public void OnClickStop()
        {
            scene.isForceWaiting = true;
            stop.gameObject.SetActive(false);
            play.gameObject.SetActive(true);
        }

        public void OnClickBack()
        {
            MonoBehaviourSingleton<DialogManager>.Instance.Complete();

            // In this mode stepping derives from _toTurn. For example, with _toTurn 5,
            // _currentTrun becomes 6 and then 5. CurrentTurnZERO(5) stores 4 and shows "4 /
            // endTurn", and the replay seeks turn 5. With _toTurn at 1 or less nothing happens.
            if (this.currentTurn == 0)
            {
                if (_toTurn <= 1) { return; }
                if (_toTurn != 0) { _currentTrun = _toTurn + 1; }
                if (_currentTrun > 2)
                {
                    _currentTrun--;
                }
               
                CurrentTurnZERO(_currentTrun, true);
                scene.SeekReplayTurn(_currentTrun);
            }
            else if (this.currentTurn > 2)
            {
                scene.isForceWaiting = true;
                this.currentTurn--;
                UpdateReplayHeader();
                scene.SeekReplayTurn(this.currentTurn);
            }
            // A visible play button means playback is paused, so the step is marked as made while
            // stopped.
            if (play.gameObject.activeInHierarchy)
            {
                replayStop = true;
            }


        }

        public void OnClickForward()
        {
            // Mirrors OnClickBack. For example, with _toTurn 3, _currentTrun becomes 4 and then 5,
            // and CurrentTurnZERO stores 4 while the replay seeks 5. When _toTurn is still 0,
            // _currentTrun keeps its last value, starting at 1, so the first step seeks 2.
            if (this.currentTurn == 0)
            {
                // Nothing happens once the displayed turn has reached endTurn.
                if (_toTurn >= endTurn) { return; }
                if (_toTurn != 0) { _currentTrun = _toTurn + 1; }
                if (_currentTrun <= endTurn + 1)
                {
                    _currentTrun++;
                }
                CurrentTurnZERO(_currentTrun, true);
                scene.SeekReplayTurn(_currentTrun);
            }
            else if (this.currentTurn < endTurn)
            {
                scene.isForceWaiting = true;
                this.currentTurn++;
                UpdateReplayHeader();
                scene.SeekReplayTurn(this.currentTurn);
            }
            if (play.gameObject.activeInHierarchy)
            {
                replayStop = true;
            }


        }

        public void OnClickSwitching()
        {
            if (ReplayButton.gameObject.activeSelf)
            {
                ReplayButton.gameObject.SetActive(false);
            }
            else
            {
                ReplayButton.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Resets the radio panel and label, then pushes the panel's z to 0.28 over 0.1 s, doubles
        /// the label's scale from (5,5.5,1) to (10,11,1) over 0.2 s, and fades it to alpha 0 over
        /// 1.5 s.
        /// </summary>
        public void MoveRadioMessage()
        {
            widgets.radiomesseagepanel.transform.localPosition = radioDefultPosition;
            widgets.radiomesseage.alpha = 1.0f;
            widgets.radiomesseage.transform.localScale = new Vector3(5,5.5f,1);
            Vector3 moveAt = new Vector3(10, 11, 1);
            Vector3 position = radioDefultPosition;
            position.z = 0.28f;
            // Only the z coordinate is tweened; x and y stay at the captured position.
            LeanTween.moveZ(widgets.radiomesseagepanel.gameObject, position.z, 0.1f);
            TweenScale.Begin(widgets.radiomesseage.gameObject, 0.2f, moveAt);
            TweenAlpha.Begin(widgets.radiomesseage.gameObject, 1.5f, 0);
            
        }
        #region カード詳細へのアイコン・フレーム設置
        public void SetEyeTarget(List<FocusIcon.FocusTargetInfo> focusList) 
        {

        }

        #endregion

        public void ToggleConfirmButton(bool b) 
        {
            UITweenManager.SimpleAlphaBool(widgets.confirmButtonPanel.gameObject, b);
        }

        /// <summary>
        /// The displayed turn is currentTurn minus one when nonzero. For example, currentTurn 5
        /// with endTurn 10 shows "4 / 10" and sets the slider to 0.4.
        /// </summary>
        public void UpdateReplayHeader()
        {
            //現在のターン数
            if ( this.currentTurn != 0 )
            {
                currentTextTurn = this.currentTurn - 1;
            }
            else
            {
                currentTextTurn = this.currentTurn;
            }

            TurnLabel.text = currentTextTurn.ToString() + " / " + endTurn.ToString();
            // Skipping the slider update when endTurn is 0 avoids a division by zero.
            if (endTurn > 0)
            {
                turnSlider.value = (float)currentTextTurn / (float)endTurn;
            }
        }

        public void OnChangeSlider()
        {
            Debug.Log(UIProgressBar.current.value);
        }

        public void OnPressReplaySliderThumb()
        {
            Debug.Log("OnPressSlider ++++++++++++++++");
            // Playback pauses while the thumb is held.
            scene.isForceWaiting = true;
            beforePressSliderValue = turnSlider.value;
        }

        public void OnReleaseReplaySliderThumb()
        {
            Debug.Log("OnReleaseSlider ---------------");
            if (turnSlider.value != beforePressSliderValue)
            {
                MonoBehaviourSingleton<DialogManager>.Instance.Complete(DialogType.DialogBattleFinish, true);

                // Truncates after scaling. For example, a value of 0.35 with endTurn 10 gives 4.5
                // and then 4. A value of 1.0 gives 11.
                int toTurn = (int)(turnSlider.value * endTurn + 1);
                Debug.Log("toTurn:" + toTurn);
                if(toTurn <= 1) {toTurn = 2;}

                // Runs before the endTurn clamp, so 11 with endTurn 10 stores and shows 10 while
                // the replay seeks 10. Without the button flag the slider stays where it was
                // dragged.
                CurrentTurnZERO(toTurn);
                if (toTurn > endTurn) { toTurn = endTurn; }

                scene.SeekReplayTurn(toTurn);
            }
            else
            {
                // A tap without a change resumes playback.
                scene.isForceWaiting = false;
            }
        }


        /// <summary>
        /// Set when a step is made while playback is paused, and cleared by OnClickPlay.
        /// </summary>
        public bool replayStop;
        /// <summary>
        /// Last turn shown in the label while currentTurn is 0. OnClickBack and OnClickForward read
        /// it as their starting point.
        /// </summary>
        int _toTurn;
        /// <summary>
        /// 現在のターン数が0の場合は回線中の計算
        ///</summary>
        private void CurrentTurnZERO(int toTurn, bool button = false)
        {
            if (this.currentTurn == 0)
            {
                _toTurn = toTurn - 1;
                if (_toTurn <= 0) { _toTurn = 1; }
                TurnLabel.text = _toTurn.ToString() + " / " + endTurn.ToString();
                if (button)
                {
                    if (endTurn > 0)
                    {
                        turnSlider.value = (float)_toTurn / (float)endTurn;
                    }
                }
            }
        }

    }
}
