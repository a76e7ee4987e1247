/*
 * Runs the main menu sub scene. Init sets up music, the invite worker and a heartbeat before the
 * base init. StartUI passes the top bar panel and tween list to the shared header, shows the
 * header, then shows or hides the top bar and buttons by tutorial state. Click handlers switch
 * either the whole scene or a sub scene, and the invite handlers forward to the InviteBattleWorker
 * found in Init.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zallezo
{
    public class MainMenuSubScene : SubScene
    {
        private InviteBattleWorker battleWorker;

        public MainMenuButtonController buttons;
		public NewsManager newsManager;
		public UIPanel buttonTopBarPanel;


        public List<RectTweenInfo> MainMenuUiList = new List<RectTweenInfo>();

        public override void Start()
        {
            base.Start();
            // Restores the device's own screen sleep timeout.
            Screen.sleepTimeout = SleepTimeout.SystemSetting;  
        }


        public override void Init()
        {
			// The news panel starts fully transparent.
			newsManager.GetComponent<UIPanel>().alpha = 0.0f;
            // Must run before OnAcceptInviteBattle or OnCancelInviteBattle, which use battleWorker
            // with no null check.
            battleWorker = GetComponent<InviteBattleWorker>();
            var userInfo = ApplicationModel.Instance.userInfo;
            SubSceneManager.Instance.returnBattleMenuSubSceneType = SSType.MainMenu;
  
            if (userInfo != null)
            {
                AdSDKManager.Instance.UpdateUserId();
            }
            // The first-login theme plays only while isFirstLogin is still true; StartUI clears
            // that flag outside the battle tutorial.
            if(ApplicationModel.Instance.isFirstLogin)
            {
                SoundManager.Instance.PlayLoopBGM(BgmPlayType.FirstMain);
            }
            else
            {
                SoundManager.Instance.PlayLoopBGM(BgmPlayType.NormalMain);
            }

            // No heartbeat is sent during the battle tutorial.
            if(!ApplicationModel.Instance.battleTutorial)
            {
                SendHeartBeat();
            }
            GrowthPushManager.SetEvent("Login");
            // base.Init runs last, after music and state are set up.
            base.Init();

        }
        public override void StartUI()
        {
            // The top bar goes into the header's tween list with a 0.1 second delay.
            RectTweenInfo rtInfo = new RectTweenInfo();
            rtInfo.rect = buttonTopBarPanel;
            rtInfo.delay = 0.1f;
            HeaderController.Instance.MainMenuUiListPanel = rtInfo;

            HeaderController.Instance.MainMenuUiList = MainMenuUiList;
            HeaderController.Instance.MainHeaderBotton = buttonTopBarPanel;

            main.SetHeaderActive(true);

            base.StartUI();

            InitOptionalOverlay();

            // The bar is hidden first, and whenever battleTutorial is false one of the branches
            // below shows it again, so it stays hidden only during the battle tutorial; the first
            // branch also clears isFirstLogin.
            buttonTopBarPanel.gameObject.SetActive(false);
            if (ApplicationModel.Instance.isFirstLogin && !ApplicationModel.Instance.battleTutorial)
            {
                ApplicationModel.Instance.isFirstLogin = false;
                buttonTopBarPanel.gameObject.SetActive(true);
            }
            else if (!ApplicationModel.Instance.battleTutorial)
            {
                buttonTopBarPanel.gameObject.SetActive(true);
            }

            // Tutorial mode disables the other menu buttons and points the arrow.
            buttons.ChangeButtonState(ApplicationModel.Instance.battleTutorial);

        }

		private void InitOptionalOverlay()
		{
			if (!SystemSetting.isProduction)
			{
				// Looks up the label by name; if no such object exists nothing changes.
				var label = GameObject.Find("Label_PRODUCTION");
				if (label)
				{
					label.GetComponent<UILabel>().text = "NOT PRODUCTION";
				}
			}
		}

        public void Update()
        {

        }

        public void OnAcceptInviteBattle()
        {
            battleWorker.SendConfirmOK();
        }

        public void OnCancelInviteBattle()
        {
            battleWorker.SendConfirmNO();
        }

        public void onClickLogout ()
		{
			SceneManager.Instance.ChangeScene(ScenePattern.LoginZalleZo);
        }

        public void onClickFriend()
        {
            // Sub scene switches use a 0.5 second delay; this call, the quest list and config also
            // pass true as the third argument.
            SubSceneManager.Instance.ChangeSubScene(SSType.Message, 0.5f, true);
        }
        public void onClickGoShop()
        {

            SubSceneManager.Instance.ChangeSubScene(SSType.Shop, 0.5f);
        }
        public void onClickGoOpenDeck()
        {

            SceneManager.Instance.ChangeScene(ScenePattern.OpenPack);			
        }
        public void onClickGoTodayQuest()
        {
            SceneManager.Instance.ChangeScene(ScenePattern.TodaysQuest);
        }
        public void onClickGoPlay()
        {
			TutorialController.Instance.TutorialAllActiveChange(false);
            SubSceneManager.Instance.ChangeSubScene(SSType.PlayMenu, 0.5f);
        }
        public void onClickGoCollection()
        {

            SubSceneManager.Instance.ChangeSubScene(SSType.BattleLog, 0.5f);
        }
        public void onClickGoDeckEditor()
        {
            SubSceneManager.Instance.ChangeSubScene(SSType.DeckSelectForEdit, 0.5f);
        }

        public void OnSNSClick()
        {
			SceneManager.Instance.ChangeScene(ScenePattern.LoginSocial);
        }

		public void OnClickQuest()
		{
            // Quest and config first tween the header's main menu icons out.
            HeaderController.Instance.MainMenuIconTweenOut();         
			SubSceneManager.Instance.ChangeSubScene(SSType.QuestList, 0.5f, true);
		}

        public void onClickConfig()
        {
            HeaderController.Instance.MainMenuIconTweenOut();
            SubSceneManager.Instance.ChangeSubScene(SSType.Config,0.5f, true);
        }

        public void OnClickCoinPlus()
        {
            Debug.Log("Click coin plus");

        }

        public void onClickGoMarket()
        {
            SceneManager.Instance.ChangeScene(ScenePattern.Market);
        }

        public void OnReceiveResponse(ProtocolService.ProtocolServiceBase service)
        {

        }

        public void OnReceiveResponseError(ProtocolService.ProtocolServiceBase service)
        {
            Debug.Log("OnReceiveResponseError");
        }


        public void UpdateNewsList()
        {
            // Does nothing when newsManager is unassigned.
            if (newsManager != null)
            {
                newsManager.UpdateNews();
            }
        }




    }

}
