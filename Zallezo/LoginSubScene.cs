/*
 * Runs the login title screen and the chain of server requests that ends in the Loading sub-scene.
 * Init loads the stored login id, connection settings and device info, then ControlTransition
 * either plays the title sequence or, on a first login, starts logging in at once. A start tap
 * sends Account (only when no id is stored), then Session, Login and GameStart. Each response
 * arrives in OnReceiveResponse, which picks the next step by the response's runtime type. The
 * GameStart response fills ApplicationModel, then the store is initialized, pending purchases are
 * retried and the scene changes.
 */
using UnityEngine;
using System.Collections;
using Zallezo.ProtocolService;

namespace Zallezo
{
    public class LoginSubScene : SubScene
    {
        string _deviceName = null;
        string _os = null;
        string _osVer =  null;
        /// <summary>
        /// Stored login id; when empty, OnClickStartButton creates an account first.
        /// </summary>
        string _id = null;
        string _socialID = null;
        LoginType _loginType = LoginType.NONE;
        bool _isLocationLoaded;        
        GrowthPushManager _growthPush;

        public UIWidget UIContents;
        public ParticleSystem particle;
        public Widgets widgets = null;

        /// <summary>
        /// Tap gate. While false, a tap only reveals the title and sets it true. Once true, a tap
        /// starts the login requests.
        /// </summary>
        private bool enabledNext = false;

        /// <summary>
        /// Seconds for the title contents to fade in, and to fade out after GameStart.
        /// </summary>
        public float fadeTime = 2.0f;
        /// <summary>
        /// Seconds of delay before the title contents fade in on a non-first login.
        /// </summary>
        public float boxAnimeTime = 5.0f;

        public void Awake()
        {
            // Hidden at wake; ShowDebugUI in Init decides whether it is shown.
            widgets.pcloginUI.alpha = 0.0f;
        }

        public override void Init ()
        {
            ShowDebugUI();

            main.SetHeaderActive(false);

            PlayBGM();
            InitGrowthPush();
            // The stored id, login type and connection settings load before ControlTransition,
            // since on a first login it goes straight into OnClickStartButton and the request
            // chain.
            InitLoginInfo();
            InitConnectionInfo();
            GetLocation();           
            InitDeviceInfo();            
            base.Init();

            // Invoke finds the method by name string, so renaming InitVersionLabels silently stops
            // the labels from being filled.
            Invoke("InitVersionLabels", 0.1f);

            ControlTransition();            
        }


        void PlayBGM()
        {
            // FirstLogin is read with default 1 when the key is absent. The title call sound plays
            // only when the stored value is something other than 1.
            LeanTween.delayedCall(1.0f, () => {
                // ログイン画面からBGM再生を開始する。
                SoundManager.Instance.PlayLoopBGM(BgmPlayType.FirstMain);

                // タイトルコール再生。
                if(PlayerPrefs.GetInt(PPKey.FirstLogin ,1) != 1)
                {
                    SoundManager.Instance.PlaySE(SePattern.GLA00_Opening_Background, SePlayType.Once);                
                }
            });
            
        }

        void InitGrowthPush()
        {
            _growthPush = GetComponent<GrowthPushManager>();

            if(_growthPush != null)
            {
                Debug.Log("growth push is not null.", 8, 1);
            }

            _growthPush.Init();            
        }

        void InitLoginInfo()
        {
            _id = CustomPlayerPrefs.GetString(PPKey.LoginId);
            int socialTypeInt = CustomPlayerPrefs.GetInt(PPKey.SocialType);
            // The stored int is cast directly to LoginType.
            _loginType = (LoginType)socialTypeInt;
            _socialID = CustomPlayerPrefs.GetString(PPKey.SocialId);

            if(!string.IsNullOrEmpty(_id))
            {
                // The input is filled only for a non-empty id.
                widgets.inputId.value = _id;
            }
        }

        void InitConnectionInfo()
        {
            string host = PlayerPrefs.GetString(PPKey.CustomHost);
            string port = PlayerPrefs.GetString(PPKey.CustomPort);

            // Custom values saved by LoginDebugPanel override SystemSetting only when non-empty.
            if(!string.IsNullOrEmpty(host))
            {
                SystemSetting.host = host;
            }

            if(!string.IsNullOrEmpty(port))
            {
                // A non-numeric saved port makes int.Parse throw here, during Init.
                SystemSetting.port = int.Parse(port);
            }

            SystemSetting.socketVersion = AppVersionChecker.GetVersionInt();
        }

        void InitDeviceInfo()
        {
            _deviceName = SystemInfo.deviceName;
            var osStr = SystemInfo.operatingSystem;
            // The parentheses are removed so the text splits on spaces and dots only.
            osStr = osStr.Replace("(", string.Empty);
            osStr = osStr.Replace(")", string.Empty);
            // (android 4.3) -> android 4.3
            var verIndex = osStr.IndexOf('.');
            // The split point is just after the last space before the first '.'. For "android 4.3"
            // the space is at index 7, so _os is the first 8 characters "android " (trailing space
            // kept) and _osVer is "4.3". With no '.', IndexOf returns -1 and LastIndexOf throws.
            var splitIndex = osStr.LastIndexOf(' ', verIndex) + 1;
            _os = osStr.Substring(0, splitIndex);
            _osVer = osStr.Substring(splitIndex);
            // osStr -> android 4.3
            // _os = android
            // _osVer = 4.3

            var deviceInfo = new DeviceInfo();
            deviceInfo.deviceName = _deviceName;
            // The numeric platform code from GetPlatform is stored, not the parsed OS name.
            deviceInfo.platform = GetPlatform();
            deviceInfo.osVer = _osVer;
            ApplicationModel.Instance.deviceInfo = deviceInfo;
        }

        void InitVersionLabels()
        {
            // Release builds leave these labels as they were authored; all other publish types
            // show client, asset list, master data and host info.
            if(SystemSetting.publishType != PublishType.Release)
            {
                widgets.ver_Label.text = "clinet_ver: " + AppVersionChecker.GetVersion();
                
                int currentAssetbundleListVer = PlayerPrefs.GetInt(PPKey.AssetbundleListVer);
                widgets.asset_Ver_Label.text = "assetlist_ver: " + currentAssetbundleListVer.ToString();
                
                widgets.master_Ver_Label.text = "masterdata_ver: " + ApplicationModel.Instance.masterVersion.ToString();
                
                string host = SystemSetting.host;
                widgets.server_Label.text = "host:" + host;
            }
        }

        void ControlTransition()
        {
            // With no stored key, the default 1 is passed to IntToBool.
            bool isFirstLogin = GameUtil.IntToBool(PlayerPrefs.GetInt(PPKey.FirstLogin,1));

            if(isFirstLogin)
            {
                // 初回：フェードイン＆タイトルロゴ演出しない。
                enabledNext = true;
                // enabledNext is set first, so OnClickStartButton skips the reveal step and sends
                // requests at once.
                OnClickStartButton();
            }
            else
            {
                // フェードイン再生
                OverlayFade.FadeOut(1.0f);                
                
                // タイトルロゴ演出を再生。
                LeanTween.delayedCall(boxAnimeTime, () => {

                    // まだタッチしてなかったら、TitleBoxが表示される。
                    if(enabledNext == false)
                    {
                        // With the defaults, the overlay clears over 1 s, the title fades in at 5
                        // s, and taps are enabled at 7 s. A tap before 7 s only reveals the title
                        // and enables the next tap; a tap after 7 s logs in directly.
                        TweenAlpha.Begin(UIContents.gameObject, fadeTime, 1.0f);
                    }
                    
                    
                    // TitleLogo44～54fのときのみ、ANYタッチ有効。
                    LeanTween.delayedCall(2.0f, () => {
                        enabledNext = true; 
                    });
                });
            }

        }

        void ShowDebugUI()
        {                        
            if(SystemSetting.publishType == PublishType.Develop)
            {
                // The PC login debug UI is visible only in Develop builds.
                widgets.pcloginUI.alpha = 1.0f;
            }
            else
            {
                widgets.pcloginUI.alpha = 0.0f;
            }
        }

        public void OnClickStartButton()
        {
            if(enabledNext == false)
            {
                enabledNext = true;

                TweenAlpha tweenAlpha = UIContents.gameObject.GetComponent<TweenAlpha>();
                
                if(tweenAlpha != null)
                {
                    // A running fade-in is stopped so it cannot pull the alpha back below the full
                    // value set next.
                    tweenAlpha.enabled = false;
                }
                
                UIContents.alpha = 1.0f;

                return;
            }

            // デバッグパネル起動時は通常処理をしないように、専用の文字を入力する。
            if(widgets.inputId.value == "dbg")
            {
                // The id "dbg" opens the debug panel instead of logging in.
                DebugPanelButton.OpenDebugPanel();
            }
            else
            {
                // The loading indicator is stopped in the GameStart branch of OnReceiveResponse.
                LoadingCircle.Play(true);

                if (string.IsNullOrEmpty(_id))
                {
                    RequestAccount();
                }
                else
                {
                    // A stored id skips account creation and goes straight to a session.
                    RequestSession();
                }
            }
            
        }

        /// <summary>
        /// ユーザーID発行
        /// ユーザーID発行後セッション確立
        ///   ユーザーID保存
        ///   使う場面
        ///     ユーザーID: OK
        ///     ソーシャルID: OK
        ///     ログイン種別: OK        
        /// </summary>
        void RequestAccount()
        {
            // Only the device model is sent. The response handler saves the new id and continues
            // with RequestSession.
            AccountService service = new AccountService();
            service.onReceiveResponse += OnReceiveResponse;
            service.onReceiveResponseError += OnReceiveResponseError;
            service.request.device = SystemInfo.deviceModel;            
            ProtocolManager.Request(service);
        }

        /// <summary>
        /// ソーシャルIDあり
        /// ユーザーIDあり（ユーザーidから端末id発行）
        /// </summary>
        void RequestSession()
        {
            // The id is recorded in ApplicationModel before the session is requested.
            ApplicationModel.Instance.accountId = _id;
            SessionService service = new SessionService();
            service.onReceiveResponse += OnReceiveResponse;
            service.onReceiveResponseError += OnReceiveResponseError;
            service.request.id = _id;
            service.request.loginType = (int)_loginType;
            service.request.socialId = _socialID;           
            ProtocolManager.Request(service);
        }

        void RequestLogin()
        {
            Location location       = new Location();
            location.latitude       = 0;
            location.longitude      = 0;

            // Sends the same id, login type and social id as the session request. The response
            // fills region and firstFlag.
            LoginService service = new LoginService();
            service.onReceiveResponse += OnReceiveResponse;
            service.onReceiveResponseError += OnReceiveResponseError;
            service.request.id = _id;
            service.request.loginType = (int)_loginType;
            service.request.socialId = _socialID;
            ProtocolManager.Request(service);
        }

        public void RequestGameStart()
        {
            // No request fields are set. The response carries the data copied in
            // InitApplicationModel.
            GameStartService service = new GameStartService();
            service.onReceiveResponse += OnReceiveResponse;
            service.onReceiveResponseError += OnReceiveResponseError;
            ProtocolManager.Request(service);
        }
                
        public void OnReceiveResponse(ProtocolServiceBase service)
        {
            // This is the single handler for all four request types. The branch is chosen by the
            // runtime type of responseObject, and each branch sends the next request in the chain.
            if(service.responseObject is AccountService.Response)
            {
                AccountService.Response response = (AccountService.Response)service.responseObject;
                _id = response.id;
                // The saved id makes the next launch go straight to RequestSession.
                CustomPlayerPrefs.SetString(PPKey.LoginId, _id);

                // IDをInput欄に適用する。
                if(!string.IsNullOrEmpty(_id))
                {
                    widgets.inputId.value = _id;
                }

                _growthPush.SetTag("AccountTag", _id.ToString());
                QualityManager.ChangeQuality((QualityType)response.qualityFlag);
                RequestSession();


            }
            else if(service.responseObject is SessionService.Response)
            {
                // The session response's contents are not read; it only advances to login.
                RequestLogin();
            }

            if(service.responseObject is LoginService.Response)
            {
                LoginService.Response response = (LoginService.Response)service.responseObject;
                ApplicationModel.Instance.region = response.region;
                ApplicationModel.Instance.firstFlag = response.firstFlag;

                RequestGameStart();
            }
            else if(service.responseObject is GameStartService.Response)
            {
                GameStartService.Response response = (GameStartService.Response)service.responseObject;
                
                // Stopping the loading indicator here ends the circle started in
                // OnClickStartButton.
                LoadingCircle.Stop(false);

                InitApplicationModel(response);
                

                // いったん背景を薄めにして、再生中の操作を数秒防いでから。
                TweenAlpha.Begin(UIContents.gameObject, fadeTime, 0.0f);
                // The title fades out over fadeTime and particle emission stops. The 2 s delay
                // below holds off input while that plays, before the store work starts.
                particle.emissionRate = 0.0f;
                
                LeanTween.delayedCall(2.0f, () => { 
                    StartCoroutine(preInitializationPhase());
                });

            }
        }

        /// <summary>
        /// Shared by all four requests. It logs the failure and shows the service's error message
        /// in an alert.
        /// </summary>
        public void OnReceiveResponseError(ProtocolServiceBase service)
        {
            Debug.LogError("OnReceiveResponseError");
            showAlert("OnReceiveResponseError : " + service.errorMessage);
        }

        void InitApplicationModel(GameStartService.Response response)
        {
            ApplicationModel model = ApplicationModel.Instance;
            model.userInfo          = response.userInfo;
            model.itemInfoList      = response.itemInfoList;
            model.cardInfoList      = response.cardInfoList;
            model.deckInfoList      = response.deckInfoList;
            model.championInfoList  = response.championInfoList;
            model.recommendQuestList  = response.recommendQuestList;
            // isFirstLogin is set to true on every successful login, whatever the server's
            // firstFlag.
            model.isFirstLogin      = true;
            model.isLoggedIn        = true;
            model.resumeInfo        = response.resumeInfo;
            model.manageServerUrl   = response.manageServerUrl;
            model.masterCsvUrl      = response.masterCsvUrl;
            model.assetBundleUrl    = response.assetBundleUrl;
            model.informationList   = response.informationList;
            model.sellItemList      = response.sellItemList;
            model.presentList       = response.presentList;
            model.helpUrl           = response.helpUrl;
            model.copyrightUrl      = response.copyrightUrl;
            model.matchingServerHost = response.matchingServerHost;
            model.matchingServerPort = response.matchingServerPort;
            model.reg_time          = response.createTime;
            // VfxOff is read with PlayerPrefs' default 0 when absent, and the result is negated.
            model.enableVFX         = !GameUtil.IntToBool(PlayerPrefs.GetInt(PPKey.VfxOff));
            model.assetDownloadFlag = response.assetDownloadFlag;
            // The footer refreshes only after the model fields above are set.
            FooterController.Instance.FooterUpdate();
            
            PlatformServiceManager.Instance.ClearQuestList(response.clearQuestList);
        }

        private IEnumerator preInitializationPhase()
        {
            // Store initialization must finish before prices are updated; the price callback
            // continues in OnUpdatePricesFinished.
            yield return StartCoroutine(StoreManager.Instance.Initialize());

            // 必ず、最後にこれを実行。
            StoreManager.Instance.UpdateSellItemListPrices(OnUpdatePricesFinished);
        }

        private void OnUpdatePricesFinished()
        {
            StartCoroutine(CoRetryPurchase());
        }

        // ログインシーケンスの整理まで一時的に。
        private IEnumerator CoRetryPurchase()
        {
            // Incomplete purchases are retried before leaving the scene. The Loading sub-scene is
            // entered only after that coroutine ends.
            yield return StartCoroutine(MonoBehaviourSingleton<StoreManager>.Instance.RetryIncompletePurchase());

            // 前ロード完了後、自動ログインする。
            SubSceneManager.Instance.ChangeSubScene(SSType.Loading, 0.5f, false);
        }

        public void GetLocation()
        {
            LocationLoad loader = new LocationLoad();
            loader.onLocationComplete += OnLocatonComplete;
            loader.onLocationError += OnLocationError;
            // The coroutine runs on this component. Success only sets _isLocationLoaded, and an
            // error only logs.
            StartCoroutine(loader.CoLocationInit());
        }

        public void OnLocatonComplete()
        {
            _isLocationLoaded = true;
        }

        public void OnLocationError()
        {
            Debug.LogError("can't got location");
        }



        int GetPlatform()
        {
            int platform;
            // Windows editor and player give 1, iPhone 2, Android 3; every other platform, such as
            // the macOS editor, gives 0.
            switch (Application.platform){
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.WindowsPlayer:
                    platform = 1;
                    break;
                case RuntimePlatform.IPhonePlayer:
                    platform = 2;
                    break;
                case RuntimePlatform.Android:
                    platform = 3;
                    break;
                default:
                    platform = 0;
                    break;
            }

            return platform;
        }
        public void showAlert(string str) {
            // Any exception while opening the alert is swallowed, so a failed alert does not
            // propagate out of the error handler.
            try {
                CommonSimpleAlert simpleAlert = MonoBehaviourSingleton<UIWindowManager>.Instance.showWindow(typeof(CommonSimpleAlert),UIWindowManager.OpenMode.MULTI).GetComponent<CommonSimpleAlert>();
                simpleAlert.setText(str);
            } catch( System.Exception) {
            }
        }

        public void OnClickTest()
        {            
            MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene(ScenePattern._LocalDataTest);
        }

        public void OnShopTestClick ()
        {
            // Loading by name needs the scene to be in the build's scene list.
            Application.LoadLevel("_ShopTest");
        }

        public void OnVFXTestClick ()
        {
            Application.LoadLevel("_VFXTest");
        }

        public void OnPerfTestClick ()
        {
            Application.LoadLevel("_PerformanceTest");
        }

        /// <summary>
        /// Serializable so its widget references can be assigned in the inspector as one group.
        /// </summary>
        [System.Serializable]
        public class Widgets
        {
            public UIInput  inputId;
            public UIPanel  pcloginUI;
            public UILabel  ver_Label;
            public UILabel  asset_Ver_Label;
            public UILabel  master_Ver_Label;
            public UILabel  server_Label;
        }
    }
}
