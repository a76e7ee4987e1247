using UnityEngine;
using System;

namespace Zallezo
{
    public class ConfigSubScene : SubScene
    {
        /// <summary>
        /// Marked Serializable so the inspector can assign both toggles as one nested group under
        /// wgt.
        /// </summary>
        [Serializable]
        public class Widgets
        {
            public GLStandardToggle vfxToggle;
            public GLStandardToggle qualityToggle;
        }
        
		// プライバシーポリシーのURL.
		private const string privacyProlicyUrl = "http://www.publisher.example/legal/";
        

		//--- アドレス
		private const string contactMailAdress = "support@publisher.example";
		/// <summary>
		/// Joins the lines of the mail body built in OnClickContact, before the whole body is
		/// escaped.
		/// </summary>
		private const string NEW_LINE_STRING = "\n";
		private const string CAUTION_STATEMENT = "------------------\n";

		//--- SEとBGM
        public UISlider bgm;
        public UISlider se;

        //--- WebView
		private UniWebView webViewObject;

        //--- バー表示
        public UISprite bgmbar;
        public UISprite sebar;

        /// <summary>
        /// ToggleVFX and ToggleQuality read and flip these toggles, and Start sets their first
        /// state.
        /// </summary>
        public Widgets wgt;

        private string url;

        public override void Start()
        {
            base.Start();
            
			//--- PlayerPrefsから読み込み
			float bgmValue = PlayerPrefs.GetFloat(PPKey.BgmVolume, 0.5f);
			// Falls back to 0.5 when a key has never been saved. NGUI slider values run from 0 to
			// 1, so this starts both volumes at half.
			float seValue = PlayerPrefs.GetFloat(PPKey.SeVolume, 0.5f);

			bgm.value = bgmValue;
			se.value = seValue;

			// The quality toggle is on only when the quality is exactly High, so any other quality
			// shows as off.
			wgt.vfxToggle.Toggle( MonoBehaviourSingleton<ApplicationModel>.Instance.enableVFX );
			wgt.qualityToggle.Toggle( MonoBehaviourSingleton<QualityManager>.Instance.quality == QualityType.High );

		}

		public override void StartUI()
		{
			// メニュー等と遷移できない問題のため応急処置 panel.alpha = 1fに書き換える
			var panel = gameObject.GetComponent<UIPanel>();
			// Skipped when the object has no UIPanel, which leaves the alpha as it was.
			if( panel != null )
			{
				panel.alpha = 1f;
			}

			// header show
			if(showHeader)
			{

				MonoBehaviourSingleton<HeaderController>.Instance.isVisible = true;
				MonoBehaviourSingleton<SubSceneTitleManager>.Instance.TitleTweenIn(title, isTitleReverse);
			}

			// footer show
			if(showFooter)
			{
			    MonoBehaviourSingleton<FooterController>.Instance.isVisible = true;
			}

			//--- メインUIのボタン表示
			if( uiList.Count > 0 && (uiList != null) ) 
			{
				MonoBehaviourSingleton<UITweenManager>.Instance.RectLeanTweenIn( uiList, string.Empty );
			}

			if(headerUiList.Count > 0 && headerUiList != null)
			{
				MonoBehaviourSingleton<UITweenManager>.Instance.headerUiList = headerUiList;
			}

			// Reset after the title tween has used it, so later title tweens run forward unless
			// the flag is set again.
			isTitleReverse = false;

            // Applies the low-frame-rate setting of this sub scene each time its UI starts.
            QualityManager.SetLowFpsMode( useLowFpsMode );
		}

        /// <summary>
        /// METWORKへ戻るボタンが押された時の処理
        /// </summary>
        public void OnClickMenuBtn()
        {
            // Stops every running LeanTween, with complete callbacks run because of true, before
            // the scene change starts new tweens.
            LeanTween.cancelAll(true);

            MonoBehaviourSingleton<HeaderController>.Instance.MainMenuIconTweenIn();

            MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.MainMenu);
        }

		public void ToggleVFX()
		{
			//--- エフェクトのON/OFF
			MonoBehaviourSingleton<ApplicationModel>.Instance.enableVFX = wgt.vfxToggle.Toggle();
			// Saves the negation of the new state, so the VfxOff key records whether effects are
			// turned off, not on.
			PlayerPrefs.SetInt(PPKey.VfxOff,  GameUtil.BoolToInt( !MonoBehaviourSingleton<ApplicationModel>.Instance.enableVFX ) );
		}

        public void ToggleQuality()
        {
            // 画質の変更
            bool isHigh = wgt.qualityToggle.Toggle();
            // The toggle's returned state picks the quality: true gives High and false gives Low,
            // with no other level reachable from here.
            if ( isHigh ) {
                QualityManager.ChangeQuality(QualityType.High);
            } else {
                QualityManager.ChangeQuality(QualityType.Low);
            }

        }

        /// <summary>
        /// BGM音量ゲージが変更された時の処理
        /// </summary>
        public void OnBGMValueChange()
        {
            //--- PlayerPrefsへ保存
            PlayerPrefs.SetFloat(PPKey.BgmVolume, bgm.value);

            //--- BGM調節
            MonoBehaviourSingleton<SoundManager>.Instance.BGMVolume = bgm.value;

            //--- バーの拡張
            var localScale = bgmbar.transform.localScale;
            // The bar's x scale follows the slider, and y and z are reset every time. For example,
            // a value of 0.75 gives a scale of (0.75, 0.1, 1).
            localScale.y = 0.1f;
            localScale.z = 1.0f;
            localScale.x = bgm.value;
            bgmbar.transform.localScale = localScale;
        }

        /// <summary>
        /// SE音量ゲージが変更された時の処理
        /// </summary>
        public void OnSeValueChange()
        {
            //--- PlayerPrefsへ保存
            PlayerPrefs.SetFloat(PPKey.SeVolume, se.value);

            //--- SE調節
            MonoBehaviourSingleton<SoundManager>.Instance.SEVolume = se.value;

            //--- バーの拡張
            var localScale = sebar.transform.localScale;
            // Works the same way as the BGM bar: a value of 0.3 gives a scale of (0.3, 0.1, 1).
            localScale.y = 0.1f;
            localScale.z = 1.0f;
            localScale.x = se.value;
            sebar.transform.localScale = localScale;
        }

        /// <summary>
        /// CONTACTボタンが押された時の処理
        /// </summary>
        public void OnClickContact()
        {
            //--- サブジェクト用のヘッダ文章
            var appName = "Empire of Bones";

            //--- ボディ用のデバイス情報
			var deviceModel = SystemInfo.deviceModel;
            // The body opens with two blank lines above a divider, followed by one line each for
            // the device model, the OS and the user ID.
            var body = NEW_LINE_STRING + NEW_LINE_STRING;
            body += CAUTION_STATEMENT + NEW_LINE_STRING;
            body += "Device   : " + deviceModel + NEW_LINE_STRING;
            body += "OS       : " + SystemInfo.operatingSystem + NEW_LINE_STRING;
            body += "ID       : " + MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.userId + NEW_LINE_STRING;
            // Escaped only after the whole body is built, so newlines become %0A and spaces become
            // %20 inside the mailto query.
            body = Uri.EscapeDataString(body);

            //--- エスケープ
            appName = Uri.EscapeDataString(appName);

            //--- メーラーの起動
            Application.OpenURL("mailto:"+contactMailAdress+"?subject=" + appName + "&body=" + body);
        }

        /// <summary>
        /// ソーシャルネットワーク(Facebook)にシェアするボタンが押された時の処理
        /// </summary>
        public void OnClickSocialNetwork()
        {
            Debug.Log("Click SOCIAL NETWORK button.", Debug.Department.COMMON);

            var social = GetComponent<SocialLogin>();
            // Does nothing when no SocialLogin component sits on this same object.
            if (social != null)
            {
                social.OnFacebookClick();
            }
        }

        /// <summary>
        /// プライバシーに関する情報を確認するボタンが押された時の処理
        /// </summary>
        public void OnClickPrivacyInfo()
        {
            Application.OpenURL(privacyProlicyUrl);
        }

        /// <summary>
        /// HELPウィンドウを開く
        /// </summary>
        public void OnClickHelp()
        {
            Debug.Log("Click \"HELP\" button.", Debug.Department.COMMON);

            // The help page opens in a web view dialog, using the URL held by ApplicationModel.
            DialogWebViewCommon.Create("HELP", MonoBehaviourSingleton<ApplicationModel>.Instance.helpUrl);
        }

        /// <summary>
        /// CREDITボタンが押された時の処理
        /// </summary>
        public void OnClickCredit()
        {
            Debug.Log("Click CREDIT button.", Debug.Department.COMMON);
        }

        /// <summary>
        /// COPY RIGHTボタンが押された時の処理
        /// </summary>
        public void OnClickCopyRight()
        {
            Debug.Log("Click COPY RIGHT button.", Debug.Department.COMMON);

            DialogWebViewCommon.Create("COPY RIGHTS", MonoBehaviourSingleton<ApplicationModel>.Instance.copyrightUrl);
        }

        /// <summary>
        /// チュートリアルシーンへ遷移
        /// </summary>
        public void OnClickTutorial()
        {
			// The main menu object left behind is destroyed only when the main menu was the
			// previous sub scene. Tutorial objects are then switched off before the tutorial sub
			// scene is loaded.
			if(MonoBehaviourSingleton<SubSceneManager>.Instance.previousSSType == SSType.MainMenu)
			{
				Destroy(MonoBehaviourSingleton<SubSceneManager>.Instance.previousSubScene.gameObject);
			}

			MonoBehaviourSingleton<TutorialController>.Instance.TutorialAllActiveChange(false);

            MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.Tutorial);
        }
    }
}
