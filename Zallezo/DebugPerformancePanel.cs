/*
 * Draws a full-screen debug panel with Unity's immediate-mode GUI, organised into tabs for build
 * and account information, runtime settings toggles, graphics tuning, and test actions. Each time
 * the object becomes active, OnEnable gathers a snapshot of versions, identifiers and server
 * settings into two small holder objects. OnGUI then draws the tab bar and only the selected tab's
 * content inside a scroll view that touch drags also move. Buttons call public methods that change
 * the bloom effects, the main light's shadows, quality level, screen resolution or tutorial state,
 * and ToggleVisible both shows or hides the panel and keeps InputMask in step.
 */
namespace Zallezo
{
    using UnityEngine;
    using System;
    using System.Collections.Generic;
    using ProtocolService;

    public class DebugPerformancePanel : MonoBehaviour
    {
        /// <summary>
        /// Serializable so the inspector can assign these references; the graphics and settings
        /// tabs read and change them every frame the panel is drawn.
        /// </summary>
        [Serializable]
        public class Wgt
        {
            /// <summary>
            /// Every bloom method changes bloom first and applies the same change to bloomInDE only
            /// when bloomInDE is not null.
            /// </summary>
            public UnityStandardAssets.ImageEffects.BloomOptimized bloom;
            public UnityStandardAssets.ImageEffects.BloomOptimized bloomInDE;
            /// <summary>
            /// Hidden from the inspector because Start copies it from LightManager's main light.
            /// </summary>
            [HideInInspector]
            public Light mainLight;
            public PerformanceChecker pfChecker;
            public TrackingStatusArea trackingStatusArea;
        }

        /// <summary>
        /// Snapshot filled by OnEnable and read by the informations tab, so the values shown are
        /// those from the moment the panel was last activated.
        /// </summary>
        public class DebugPanelInfo
        {
            public string clientVer;
            public int assetListVer;
            public int shaderVer;
            public int masterVer;
            public string accId;
            public string socialType;
            public string socialId;
            public string userId;
            public string userName;
            public bool isSystemUser;
        }

        /// <summary>
        /// Filled from SystemSetting in OnEnable alongside dpInfo.
        /// </summary>
        public class SettingInfo
        {
            public string host;
            public int port;
        }

        public enum TabType
        {
            INFORMATIONS,
            SETTINGS,
            GRAPHICS,
            FUNCTIONS,
            TEST_FUNCS
        }

        /// <summary>
        /// Selects which tab OnGUI draws; starts on the informations tab.
        /// </summary>
        private DebugPerformancePanel.TabType tabType = DebugPerformancePanel.TabType.INFORMATIONS;
        private DebugPanelInfo dpInfo = new DebugPanelInfo();
        private SettingInfo stgInfo = new SettingInfo();
        /// <summary>
        /// Written by UpdateScroll from touch input and by GUILayout.BeginScrollView each GUI pass,
        /// so both mouse and finger scrolling move the same view.
        /// </summary>
        private Vector2 scrollPosition = default(Vector2);

        public DebugPerformancePanel.Wgt wgt;

        /// <summary>
        /// Starts at 0; the market refresh callbacks set it to 1 on success and 2 on failure.
        /// </summary>
        private int testState;
        private List<SellItemInfo> itemList = new List<SellItemInfo>();

        /// <summary>
        /// Fixed 150 by 50 button used for every entry in the tab bar.
        /// </summary>
        private bool CB_Tab(string name)
        {
            return GUILayout.Button(name, new []{ GUILayout.Width(150f), GUILayout.Height(50f) });
        }

        /// <summary>
        /// Standard action button; width defaults to 200 and the int is converted to the float
        /// GUILayout.Width expects.
        /// </summary>
        private bool CB_Common(string name, int width = 200)
        {
            return GUILayout.Button(name, new []{ GUILayout.Width(width), GUILayout.Height(50f) });
        }

        private void Awake()
        {
            // The panel starts hidden, and ToggleVisible is what brings it up later.
            gameObject.SetActive(false);
        }

        private void Start()
        {
            // Needs LightManager's singleton to exist already; without this the shadow controls
            // would read a null light.
            wgt.mainLight = MonoBehaviourSingleton<LightManager>.Instance.wgt.mainLight;
        }

        private void Update()
        {
            UpdateScroll();
        }
        
        /// <summary>
        /// Only the first touch counts, and only while it is moving; for example a delta of (3, -2)
        /// moves the scroll position by (-30, +20), so the content follows the finger at ten times
        /// its movement.
        /// </summary>
        private void UpdateScroll()
        {
            if (Input.touchCount == 0)
                return;

            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                scrollPosition.x -= Input.GetTouch(0).deltaPosition.x * 10f;
                scrollPosition.y -= Input.GetTouch(0).deltaPosition.y * 10f;
            }
        }

        /// <summary>
        /// Rebuilt on every activation, so reopening the panel shows current versions, login data
        /// and server settings.
        /// </summary>
        private void OnEnable()
        {
            dpInfo.clientVer = AppVersionChecker.GetVersion();
            dpInfo.assetListVer = PlayerPrefs.GetInt(PPKey.AssetbundleListVer);
            dpInfo.shaderVer = PlayerPrefs.GetInt(PPKey.CommonShaderVer);
            dpInfo.masterVer = MonoBehaviourSingleton<ApplicationModel>.Instance.masterVersion;
            dpInfo.accId = CustomPlayerPrefs.GetString(PPKey.LoginId);
            // The stored int is cast to LoginType and its enum name is what gets displayed.
            dpInfo.socialType = ((LoginType)CustomPlayerPrefs.GetInt(PPKey.SocialType)).ToString();
            dpInfo.socialId = CustomPlayerPrefs.GetString(PPKey.SocialId);
            dpInfo.userId = MonoBehaviourSingleton<ProtocolManager>.Instance.UserId.ToString();

            // Without user info, userName and isSystemUser keep whatever the previous activation
            // stored, or their defaults on the first one.
            if (MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo != null)
            {
                dpInfo.userName = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.userName;
                dpInfo.isSystemUser = MonoBehaviourSingleton<ApplicationModel>.Instance.isSystemUser;
            }

            stgInfo.host = SystemSetting.host;
            stgInfo.port = SystemSetting.port;
        }

        private void OnGUI()
        {
            // Sized to the whole screen; every Begin call here is paired with an End call below,
            // which Unity's layout requires.
            GUILayout.BeginVertical("box", new []{ GUILayout.Width(Screen.width), GUILayout.Height(Screen.height) });
            OnGUITabs();

            // The tab bar stays outside the scroll view so it remains visible while the tab
            // content scrolls.
            scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUI.skin.box);
            switch (tabType)
            {
            case TabType.INFORMATIONS: OnGUIInformations(); break;
            case TabType.SETTINGS: OnGUISettings(); break;
            case TabType.GRAPHICS: OnGUIGraphics(); break;
            case TabType.FUNCTIONS: OnGUIFunctions(); break;
            case TabType.TEST_FUNCS: OnGUITestFuncs(); break;
            }
            GUILayout.EndScrollView();
            GUILayout.EndVertical();
        }

        /// <summary>
        /// Each tab button turns green when it is the active tab and red otherwise; clicking
        /// changes tabType, and the new content appears on the next GUI pass.
        /// </summary>
        private void OnGUITabs()
        {
            GUILayout.BeginHorizontal();
            {
                GUIColor(tabType == TabType.INFORMATIONS);
                if (CB_Tab("INFORMATIONS"))
                {
                    tabType = TabType.INFORMATIONS;
                }

                GUIColor(tabType == TabType.SETTINGS);
                if (CB_Tab("SETTINGS"))
                {
                    tabType = TabType.SETTINGS;
                }

                GUIColor(tabType == TabType.GRAPHICS);
                if (CB_Tab("GRAPHICS"))
                {
                    tabType = TabType.GRAPHICS;
                }


                GUIColor(tabType == TabType.FUNCTIONS);
                if (CB_Tab("FUNCTIONS"))
                {
                    tabType = TabType.FUNCTIONS;
                }

                GUIColor(tabType == TabType.TEST_FUNCS);
                if (CB_Tab("TEST FUNCS"))
                {
                    tabType = TabType.TEST_FUNCS;
                }

                // Reset to white so the CLOSE button is not coloured like the last tab.
                GUIColor();
                GUILayout.FlexibleSpace();
                if (CB_Tab("CLOSE"))
                {
                    ToggleVisible();
                }
            }
            GUILayout.EndHorizontal();
        }

        private void OnGUIInformations()
        {
            GUILayout.Label("client_ver: " + dpInfo.clientVer);
            GUILayout.Label("master_ver: " + dpInfo.masterVer);
            GUILayout.Label("assetlist_ver: " + dpInfo.assetListVer);
            GUILayout.Label("shader_ver: " + dpInfo.shaderVer);
            GUILayout.Label("host: RELEASE");
            GUILayout.Label("isProduction: " + SystemSetting.isProduction);
            GUILayout.Label("account: " + "???????");
            GUILayout.Label("social_id: " + "???????");
            GUILayout.Label("social_type: " + dpInfo.socialType);

            GUILayout.Label("user_id: " + dpInfo.userId);
            GUILayout.Label("user_name: " + dpInfo.userName);
            GUILayout.Label("system_user: " + dpInfo.isSystemUser);
        }

        private void OnGUISettings()
        {

            // The colour shows whether the checker's GameObject is active, and the button flips
            // that active state.
            GUIColor(wgt.pfChecker.gameObject.activeSelf);
            if (CB_Common("PFChecker"))
            {
                wgt.pfChecker.gameObject.SetActive(!wgt.pfChecker.gameObject.activeSelf);
            }

            GUIColor(SystemSetting.throughPurchase);
            if (CB_Common("ThroughPurchase"))
            {
                SystemSetting.throughPurchase = !SystemSetting.throughPurchase;
            }

            // Coloured from trackStatVisible, while the click delegates to ToggleCardsMid on the
            // tracking area.
            GUIColor(wgt.trackingStatusArea.trackStatVisible);
            if (CB_Common("ToggleCardsMid"))
            {
                wgt.trackingStatusArea.ToggleCardsMid();
            }

            // Restores the default colour so later GUI drawing is not tinted.
            GUIColor();
        }

        /// <summary>
        /// Alternates between Off and Detailed; any mode other than Off goes to Off.
        /// </summary>
        public void TogglePFChecker()
        {
            if (wgt.pfChecker.mode == PerformanceChecker.Mode.Off)
            {
                wgt.pfChecker.mode = PerformanceChecker.Mode.Detailed;
            }
            else
            {
                wgt.pfChecker.mode = PerformanceChecker.Mode.Off;
            }
        }

        private void OnGUIGraphics()
        {
            GUILayout.Label("Screen Resolution");
            GUILayout.BeginHorizontal();
            {
                // Default passes 0 while the other buttons pass their labelled width to
                // QualityManager.
                if (CB_Common("Default", 80))
                {
                    ChangeScreenResolution(0);
                }

                if (CB_Common("640", 80))
                {
                    ChangeScreenResolution(640);
                }

                if (CB_Common("750", 80))
                {
                    ChangeScreenResolution(750);
                }

                if (CB_Common("1080", 80))
                {
                    ChangeScreenResolution(1080);
                }
            }
            GUILayout.EndHorizontal();

            GUILayout.Label("Bloom");
            // The button colours reflect only wgt.bloom, even though the actions also change
            // bloomInDE.
            GUIColor(wgt.bloom.enabled);
            if (GUILayout.Button("ON/OFF", new GUILayoutOption[]{GUILayout.Width(200f), GUILayout.Height(40f)}))
            {
                ToggleBloom();
            }

            GUIColor(wgt.bloom.resolution == UnityStandardAssets.ImageEffects.BloomOptimized.Resolution.High);
            if (GUILayout.Button("High Resolution", new GUILayoutOption[]{GUILayout.Width(200f), GUILayout.Height(40f)}))
            {
                ToggleBloomResolution();
            }

            GUIColor(wgt.bloom.blurType == UnityStandardAssets.ImageEffects.BloomOptimized.BlurType.Sgx);
            if (GUILayout.Button("Blur SGX", new GUILayoutOption[]{GUILayout.Width(200f), GUILayout.Height(40f)}))
            {
                ToggleBloomBlurType();
            }

            GUIColor();
            
            // Shows the current value so the limits of 1 to 4 enforced by the Up and Down methods
            // are visible.
            GUILayout.Label("Bloom Iterations - " + wgt.bloom.blurIterations);
            
            GUILayout.BeginHorizontal();
            if (GUILayout.Button("UP", new GUILayoutOption[]{GUILayout.Width(100f), GUILayout.Height(40f)}))
            {
                UpBloomIteration();
            }

            if (GUILayout.Button("DOWN", new GUILayoutOption[]{GUILayout.Width(100f), GUILayout.Height(40f)}))
            {
                DownBloomIteration();
            }
            GUILayout.EndHorizontal();

            // Rises without an upper limit but cannot be lowered below 1.
            GUILayout.Label("Bloom calc interval - " + wgt.bloom.calcInterval);

            GUILayout.BeginHorizontal();
            if (GUILayout.Button("UP", new GUILayoutOption[]{GUILayout.Width(100f), GUILayout.Height(40f)}))
            {
                UpBloomCalcInterval();
            }

            if (GUILayout.Button("DOWN", new GUILayoutOption[]{GUILayout.Width(100f), GUILayout.Height(40f)}))
            {
                DownBloomCalcInterval();
            }
            GUILayout.EndHorizontal();

            GUILayout.Label("Shadow");
            // Green only for Hard shadows; the toggle switches between Hard and None.
            GUIColor(wgt.mainLight.shadows == LightShadows.Hard);
            if (GUILayout.Button("ON/OFF", new GUILayoutOption[]{GUILayout.Width(100f), GUILayout.Height(40f)}))
            {
                ToggleShadow();
            }
            GUIColor();
            
            GUILayout.Label("Quality");
            GUILayout.BeginHorizontal();
            // Levels 0, 1 and 2 are indices into the project's QualitySettings list; the button
            // for the current level is green.
            GUIColor(QualitySettings.GetQualityLevel() == 0);
            if (GUILayout.Button("Low", new GUILayoutOption[]{GUILayout.Width(66f), GUILayout.Height(40f)}))
            {
                ChangeQuality(0);
            }

            GUIColor(QualitySettings.GetQualityLevel() == 1);
            if (GUILayout.Button("High", new GUILayoutOption[]{GUILayout.Width(66f), GUILayout.Height(40f)}))
            {
                ChangeQuality(1);
            }

            GUIColor(QualitySettings.GetQualityLevel() == 2);
            if (GUILayout.Button("SA", new GUILayoutOption[]{GUILayout.Width(66f), GUILayout.Height(40f)}))
            {
                ChangeQuality(2);
            }
            GUILayout.EndHorizontal();
            GUIColor();
        }

        /// <summary>
        /// Each component is flipped separately, so if the two start out of sync they stay out of
        /// sync.
        /// </summary>
        public void ToggleBloom()
        {
            if (wgt.bloom == null) return;

            wgt.bloom.enabled = !wgt.bloom.enabled;

            if (wgt.bloomInDE == null) return;

            wgt.bloomInDE.enabled = !wgt.bloomInDE.enabled;
        }
        
        /// <summary>
        /// Any resolution other than High becomes High, and High becomes Low.
        /// </summary>
        public void ToggleBloomResolution()
        {
            if (wgt.bloom == null) return;
            
            if( wgt.bloom.resolution == UnityStandardAssets.ImageEffects.BloomOptimized.Resolution.High ){
                wgt.bloom.resolution = UnityStandardAssets.ImageEffects.BloomOptimized.Resolution.Low;
            }else{
                wgt.bloom.resolution = UnityStandardAssets.ImageEffects.BloomOptimized.Resolution.High;
            }
            
            if (wgt.bloomInDE == null) return;
            
            if( wgt.bloomInDE.resolution == UnityStandardAssets.ImageEffects.BloomOptimized.Resolution.High ){
                wgt.bloomInDE.resolution = UnityStandardAssets.ImageEffects.BloomOptimized.Resolution.Low;
            }else{
                wgt.bloomInDE.resolution = UnityStandardAssets.ImageEffects.BloomOptimized.Resolution.High;
            }
        }
        
        /// <summary>
        /// Clamped at 4: a value of 3 rises to 4, and a value of 4 stays 4.
        /// </summary>
        public void UpBloomIteration()
        {
            if (wgt.bloom == null) return;
            
            if( wgt.bloom.blurIterations < 4 )
            {
                wgt.bloom.blurIterations++;
            }
            
            if (wgt.bloomInDE == null) return;
            
            if( wgt.bloomInDE.blurIterations < 4 )
            {
                wgt.bloomInDE.blurIterations++;
            }
        }

        /// <summary>
        /// Clamped at 1: a value of 2 falls to 1, and a value of 1 stays 1.
        /// </summary>
        public void DownBloomIteration()
        {
            if (wgt.bloom == null) return;
            
            if( wgt.bloom.blurIterations > 1 )
            {
                wgt.bloom.blurIterations--;
            }
            
            if (wgt.bloomInDE == null) return;
            
            if( wgt.bloomInDE.blurIterations > 1 )
            {
                wgt.bloomInDE.blurIterations--;
            }
        }

        /// <summary>
        /// Increments with no cap, so repeated presses keep raising the interval.
        /// </summary>
        public void UpBloomCalcInterval()
        {
            if (wgt.bloom == null) return;
            
            wgt.bloom.calcInterval++;

            if (wgt.bloomInDE == null) return;

            wgt.bloomInDE.calcInterval++;
        }

        /// <summary>
        /// Lowers each interval by one but never below 1.
        /// </summary>
        public void DownBloomCalcInterval()
        {
            if (wgt.bloom == null) return;

            if (wgt.bloom.calcInterval > 1)
                wgt.bloom.calcInterval--;

            if (wgt.bloomInDE == null) return;

            if (wgt.bloomInDE.calcInterval > 1)
                wgt.bloomInDE.calcInterval--;
        }

        /// <summary>
        /// Any blur type other than Standard becomes Standard, and Standard becomes Sgx.
        /// </summary>
        public void ToggleBloomBlurType()
        {
            if (wgt.bloom == null) return;

            if(wgt.bloom.blurType == UnityStandardAssets.ImageEffects.BloomOptimized.BlurType.Standard){
                wgt.bloom.blurType = UnityStandardAssets.ImageEffects.BloomOptimized.BlurType.Sgx;
            }else{
                wgt.bloom.blurType = UnityStandardAssets.ImageEffects.BloomOptimized.BlurType.Standard;
            }

            if (wgt.bloomInDE == null) return;

            if(wgt.bloomInDE.blurType == UnityStandardAssets.ImageEffects.BloomOptimized.BlurType.Standard){
                wgt.bloomInDE.blurType = UnityStandardAssets.ImageEffects.BloomOptimized.BlurType.Sgx;
            }else{
                wgt.bloomInDE.blurType = UnityStandardAssets.ImageEffects.BloomOptimized.BlurType.Standard;
            }
        }

        /// <summary>
        /// Does nothing until Start has copied the main light.
        /// </summary>
        public void ToggleShadow()
        {
            if (wgt.mainLight == null) return;

            if (wgt.mainLight.shadows == LightShadows.Hard)
            {
                wgt.mainLight.shadows = LightShadows.None;
            }
            else
            {
                wgt.mainLight.shadows = LightShadows.Hard;
            }
        }

        /// <summary>
        /// Forwards the index directly; QualitySettings decides how to treat out-of-range values.
        /// </summary>
        public void ChangeQuality(int q)
        {
            QualitySettings.SetQualityLevel(q);
        }
        
        public void ChangeScreenResolution(int resnum)
        {
            QualityManager.ChangeScreenResolution(resnum);
        }
        
        // 何かとテストに使う画面
        private void OnGUIFunctions()
        {
            // ログアウト
            if (CB_Common("Logout"))
            {
                MonoBehaviourSingleton<SceneManager>.Instance.Logout();
            }
            
            // 戦闘のチュートリアルを強制スキップ
            if (CB_Common("Skip Battle Tutorial", 250))
            {
                SkipTutorial(1);
            }

            // 拠点のチュートリアルを強制スキップ
            if (CB_Common("Skip Cabal Tutorial", 250))
            {
                SkipTutorial(2);
            }

            // アセット読み込みの完全スキップ
            if (CB_Common("Skip Asset Loading", 250))
            {
                PlayerPrefs.SetInt(PPKey.SkipAssetLoading, 1);
            }
        }

        /// <summary>
        /// Clears every key held by CustomPlayerPrefs.
        /// </summary>
        public void DeletePlayerPrefs()
        {
            CustomPlayerPrefs.DeleteAll();
        }

        /// <summary>
        /// The handler is subscribed before the request is sent, so the response has somewhere to
        /// go; type comes from the buttons above, either 1 or 2.
        /// </summary>
        public void SkipTutorial(int type)
        {
            SkipTutorialService service = new SkipTutorialService();
            service.onReceiveResponse += OnReceiveResponse;
            service.request.tutorialType = type;
            ProtocolManager.Request(service);
        }
        
        /// <summary>
        /// Logs out only when the response object is a SkipTutorialService.Response; any other
        /// response is ignored.
        /// </summary>
        private void OnReceiveResponse(ProtocolServiceBase service)
        {
            if (service.responseObject is SkipTutorialService.Response)
                MonoBehaviourSingleton<SceneManager>.Instance.Logout();
        }

        public void CreateDummyDeck()
        {
            try
            {
                // Every step is inside the try block, so a missing singleton, widget or champion
                // ends the method with the failure log instead of throwing.
                var deckEditor = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.deckEditor;

                var deck = new DeckInfo();

                deck.championMid = 10001;

                var deckInfoList = MonoBehaviourSingleton<ApplicationModel>.Instance.deckInfoList;
                // The new id is the last listed deck's id plus one, or 1 when the list is empty;
                // for example, if the last deck has id 7, the new id is 8, and the name becomes
                // DummyDeck:8.
                deckEditor.editingDeckId = ((deckInfoList.Count == 0) ? 0 : deckInfoList[deckInfoList.Count - 1].deckId) + 1;

                deck.deckName = "DummyDeck:" + deckEditor.editingDeckId;
                deck.deckId = deckEditor.editingDeckId;

                var cardInfoList = new List<CardInfo>();
                // Scans owned cards in list order and keeps only those whose faction from
                // GetFaction is 1.
                foreach (var cardInfo in MonoBehaviourSingleton<ApplicationModel>.Instance.cardInfoList)
                {
                    // 同陣営カードのみ
                    if (MonoBehaviourSingleton<LocalMasterManager>.Instance.GetFaction(cardInfo.mid) != 1)
                        continue;

                    // Each kept card gets a fresh CardInfo built with its mid and the value 2.
                    var deckCardInfo = new CardInfo(cardInfo.mid, 2);

                    cardInfoList.Add(deckCardInfo);
                    global::Debug.Log(deckCardInfo.mid, 99, 1);

                    // Stops after 15 cards, so the deck never holds more entries than that even
                    // when more cards qualify.
                    if (cardInfoList.Count >= 15)
                        break;
                }

                deck.cardInfoList = cardInfoList.ToArray();

                deckEditor.currentDeckInfo = deck;

                // The champion comes from the local master data for the fixed championMid 10001;
                // its baseCard spellType is set to 5 before it initialises the selected-champion
                // widget.
                deckEditor.champion = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetChampion(deck.championMid);
                deckEditor.champion.baseCard.spellType = 5;
                deckEditor.selectedChampion.Init(deckEditor.champion.baseCard);

                // currentDeckInfo, champion and faction are all assigned before CreateEditingDeck
                // runs; the collection is then refreshed, filtered to that faction, and the card
                // count updated.
                deckEditor.currentFaction = FactionType.Order;
                deckEditor.CreateEditingDeck();
                deckEditor.ChangeCollection(null, false);
                deckEditor.collectionGrid.FilterFaction(deckEditor.currentFaction, true);
                deckEditor.UpdateDeckCardNum();

                global::Debug.Log("OK", 99, 1);
            }
            catch
            {
                global::Debug.Log("Failed to create a dummy deck.", 99, 1);
            }
        }

        private void Test_StoreItemList()
        {
            global::Debug.Log("Test Store Item List", 99, 1);
        }

        /// <summary>
        /// Keeps the received list and marks the test as succeeded by setting testState to 1.
        /// </summary>
        private void OnMarketItemsRefreshFinished(List<SellItemInfo> ilist)
        {
            itemList = ilist;
            testState = 1;
        }

        /// <summary>
        /// Sets testState to 2; itemList keeps its previous contents.
        /// </summary>
        private void OnMarketItemsRefreshFailed()
        {
            testState = 2;
        }
        private void OnGUITestFuncs()
        {
        }

        private void UnlockAchievementInGPG()
        {
            // Reports 100.0 progress for that achievement id through Unity's Social API and
            // ignores whether the report succeeded.
            Social.ReportProgress("ACHIEVEMENT_ID", 100d, success =>
            {
            });
        }

        private static Action<bool> wx;

        /// <summary>
        /// Logs only on success; a failed authentication produces no output.
        /// </summary>
        private void ProcessAuthentication(bool success)
        {
            if (success)
            {
                global::Debug.Log("complete login game center", 0, 1);
            }
        }

        private void OnValidate()
        {
          
        }

        /// <summary>
        /// Resets the background colour to white; GUI.backgroundColor stays in effect for every
        /// later control until changed, so each coloured group ends with this call.
        /// </summary>
        private void GUIColor()
        {
            GUI.backgroundColor = Color.white;
        }

        /// <summary>
        /// Green for true and red for false, applied to the controls drawn after this call.
        /// </summary>
        private void GUIColor(bool b)
        {
            if (b)
            {
                GUI.backgroundColor = Color.green;
            }
            else
            {
                GUI.backgroundColor = Color.red;
            }
        }

        /// <summary>
        /// Flips the panel's own active state; InputMask is then enabled while the panel is shown
        /// and disabled while it is hidden.
        /// </summary>
        public void ToggleVisible()
        {
            gameObject.SetActive(!gameObject.activeSelf);
            InputMask.enabled = gameObject.activeSelf;
        }
    }
}
