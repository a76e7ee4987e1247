using UnityEngine;
using System.Collections.Generic;
using Zallezo.ProtocolService;

namespace Zallezo
{
    /// <summary>
    /// Tutorial stage list: it loads stages from the server, shows tips and lets the player start,
    /// leave or skip the tutorial.
    /// </summary>
    public class TutorialSubScene : SubScene
        {
		public UIPanel descriptionPanel;
        public UIPanel skipPanel;
        public Transform tutorialArrowTarget;
        private MatchingWorker mWorker;

		private List<GambitInfo> tutorialQuestList = new List<GambitInfo>();

        private int _currentStageNumber;
        
       
        public Transform tutorialArrowTargetPane;
        public float tutorialDisplacePosiion;
        public float tutorialDisplacePosiionPanel;
        public float tutorialActiveDelay;
        public float tutorialActiveDelayPanel;
        public UILabel commentLabel;
        public UILabel titleCommentLabel;
        private bool waitArrowflag = false;
        private bool changeToQuest;
        private bool boxAnimComplete = false;
        private bool getListComplete = false;

        public TutorialButtonFactory factory;

        /// <summary>
        /// Number of cleared stages at which the tutorial is skipped automatically.
        /// </summary>
        private int COMPLETE_NUM = 3;

        /// <summary>
        /// Selecting a stage highlights it, hides the skip panel, fades in the tips and shows its
        /// comment; value is 1-based into tutorialQuestList.
        /// </summary>
        public int currentStageNumber
        {
            set 
            { 
                _currentStageNumber = value;
                if (factory != null)
                {
                    factory.ChangeStageSprite(currentStageNumber);
                    
                    skipPanel.alpha = 0.0f;
                    //パネルトゥイーン
                    UITweenManager.SimpleInAlpha(descriptionPanel.gameObject);
                 // The panel arrow appears only while no stage has been cleared, after a delay.
                 if(factory.FinallyClearTutorial == 0)
                    {
                    //チュートリアル矢印動かす
                    Vector3 arrowPosition = tutorialArrowTargetPane.transform.localPosition;
                    arrowPosition.y += tutorialDisplacePosiionPanel;
                    
                        LeanTween.delayedCall(tutorialActiveDelayPanel, () => 
                        {
                        MonoBehaviourSingleton<TutorialController>.Instance.SetArrowPosition(arrowPosition, true);
                        //チュートリアル矢印表示
                        MonoBehaviourSingleton<TutorialController>.Instance.ArrowActiveChange(true);
                        return;
                        });
                    }    
                    //コメント入力
                    commentLabel.text = tutorialQuestList[currentStageNumber- 1].comment;
                    //タイトルコメント入力
                    titleCommentLabel.text = "STAGE " + tutorialQuestList[currentStageNumber - 1].tutorialStage + " TIPS";
                }
            }
            get { return _currentStageNumber; }
        }
        
        
        public void Awake()
            {
            MonoBehaviourSingleton<TutorialController>.Instance.SetArrowTarget(null,Vector3.zero,false,false);
            MonoBehaviourSingleton<TutorialController>.Instance.TutorialLabelActiveChange(false);
            mWorker = gameObject.GetComponent<MatchingWorker>();
            factory.SetWoker(mWorker);
            descriptionPanel.alpha = 0;
			// -1 means nothing is selected; OnClickTutorialButton ignores clicks while it holds.
			_currentStageNumber = -1;
            }

       public void Start()
            {
            base.Start();
			this.GetListRequest();
            }

        public override void Init()
            {
            MonoBehaviourSingleton<SubSceneManager>.Instance.OnSubSceneInitDone(new EventDelegate.Callback(OnCompleteBoxAnim));
            //BGM再生
                MonoBehaviourSingleton<SoundManager>.Instance.PlayLoopBGM(BgmPlayType.NormalMain);

            }

        void OnCompleteBoxAnim()
            {
            boxAnimComplete = true;
            StartUI();
            }


        /// <summary>
        /// Waits for both the box animation and the stage list; whichever finishes last calls this
        /// again and continues.
        /// </summary>
        public override void StartUI() {
            if(!boxAnimComplete || !getListComplete) {
                return;
            }

            // After a skip, the screen goes to Loading instead of showing this UI.
            if(changeToQuest) {
                MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.Loading, 0.5f);
            }
            else {
                base.StartUI();
            }
        }
        
        void GetListRequest()
        {
            LoadingCircle.Play(true);
            var service = new TutorialService();
            service.request.userId 	= MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.userId;
            // Mode 1 is the same value the response filter uses to keep tutorial stages.
            service.request.mode 	= 1;
            service.onReceiveResponse		+= this.OnReceiveResponse;
            service.onReceiveResponseError	+= this.OnReceiveResponseError;
            ProtocolManager.Request(service);
        }
        
        // プロトコルレスポンス
        public void OnReceiveResponse(ProtocolServiceBase service)
            {
            //オブジェクトがTutorialService.Responseだったら
            if (service.responseObject is TutorialService.Response)
                {
                LoadingCircle.Stop(true);
                MonoBehaviourSingleton<ApplicationModel>.Instance.firstFlag = 0;
                TutorialService.Response response = (TutorialService.Response)service.responseObject;
                tutorialQuestList.Clear();
                int cntClear = 0;
				int cntNum = 1;

                // Buttons are created for every item, but only mode 1 items are added to
                // tutorialQuestList, which the stage number indexes.
                foreach (GambitInfo item in response.gambitInfoList)
                {
                    if(item.mode == 1)
                    {
                        tutorialQuestList.Add(item);
                        if (item.clearFlag == 1)
                        {
                            cntClear++;
                        }
                    }
					factory.CreateTutorialObject(cntNum, item.clearFlag , item.comment , this , null , 0 , item.name);
					cntNum = cntNum + 1;
                }

                // With the battle tutorial flag off, the skip panel stays hidden and no arrow or
                // dialog is shown.
                if(!MonoBehaviourSingleton<ApplicationModel>.Instance.battleTutorial)
                    {
                    skipPanel.alpha = 0;
                    }
                else
                    {
                        //チュートリアル矢印動かす
                        if (factory.FinallyClearTutorial == 0)
                    {
                        Vector3 arrowPosition = tutorialArrowTarget.transform.localPosition;
                        arrowPosition.y += tutorialDisplacePosiion;
                        LeanTween.delayedCall(tutorialActiveDelay, () =>
                        {
                            MonoBehaviourSingleton<TutorialController>.Instance.SetArrowPosition(arrowPosition, true);
                            //DescriptionWindow中は出さない
                        if (!waitArrowflag)
                            {
                                MonoBehaviourSingleton<TutorialController>.Instance.ArrowActiveChange(true);
                            }
                            return;
                        });
                    }
                        

                        //1つもクリアしてなかったらダイアログ表示
                        if (cntClear == 0)
                        {
                            //alart表示を促す

                                //非表示
                       waitArrowflag = true;
                        string str = ClientTextDefs.VisitTutorial;
                        DialogBelt.Create(str, new EventDelegate.Callback(() =>
                        {
                            MonoBehaviourSingleton<TutorialController>.Instance.ArrowActiveChange(true);
                            return;
                        }), "OK", NGUIText.Alignment.Center);
                        skipPanel.alpha = 0;
                        }
                        else if(cntClear < COMPLETE_NUM)
                        {
                        skipPanel.alpha = 1;
                        }
                        else
                        {
                        // When COMPLETE_NUM stages are cleared, the skip is sent automatically.
                        SkipTutorial();
                        }
                    }
                // While a skip is under way, its response completes the startup and starts the UI
                // instead.
                if(!changeToQuest) {
                    getListComplete = true;
                    StartUI();
                }
                }
            }


        //チュートリアルをやめる
        public void onClickGoPlayMenu() {
            MonoBehaviourSingleton<TutorialController>.Instance.ArrowActiveChange(false);
     		 //ユーザ情報からチュートリアル判定を取る
            //trueだったらPlayMenu　それ以外だったらメインメニュー
            if (!MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.battleTutorial)
            {
                MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.MainMenu, 0.5f);
            }
            else
            {
                MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.PlayMenu, 0.5f);
            }
        }



        public void OnReceiveResponseError(ProtocolServiceBase service)
            {
            Debug.LogError("ERROR ----------------");
            }


        public void OnClickTutorialButton()
            {
            if(_currentStageNumber != -1)
                {
                // Input is masked before matching, so further taps cannot start a second request.
                InputMask.enabled = true;
                // Battle mode 99 and tutorial flag 1 are set on the battle info before matching
                // starts.
                MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo.mode = 99;
                MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo.stageName = tutorialQuestList[currentStageNumber - 1].name;
                //tutorialflagを1にする
                MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo.tutorialFlag = 1;
                factory.GoTutorial(_currentStageNumber,1);
                }
            }

        public void OnClickTutorialSkip()
            {
            SkipTutorial();
            }


        // チュートリアル終わったよコール 
        void SkipTutorial()
            {
            LoadingCircle.Play(true);
            skipPanel.alpha = 0;
            var service = new SkipTutorialService();
            service.request.tutorialType	= 1;
            service.onReceiveResponse		+= this.OnSkipReceiveResponse;
            service.onReceiveResponseError	+= this.OnSkipReceiveResponseError;
            ProtocolManager.Request(service);
            }

        public void OnSkipReceiveResponse(ProtocolServiceBase service)
            {
            if (service.responseObject is SkipTutorialService.Response)
                {
                SkipTutorialService.Response response = (SkipTutorialService.Response)service.responseObject;
                MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.tutorialField = response.tutorialField;
                //チュートリアル矢印非表示
                MonoBehaviourSingleton<TutorialController>.Instance.ArrowActiveChange(false);
                LoadingCircle.Stop(false);
                // Setting both flags lets StartUI go on to Loading even if the list response has
                // not arrived yet.
                changeToQuest = true;
				getListComplete = true;
                StartUI();
                }
            }


        public void OnSkipReceiveResponseError(ProtocolServiceBase service)
            {
            // Shows the skip panel again so the player can retry; the loading circle is not
            // stopped here.
            skipPanel.alpha = 1;
            Debug.LogError("ERROR ----------------");
            }



        }
}
