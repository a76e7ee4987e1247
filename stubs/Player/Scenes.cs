// The start (stand-in for the engine's player): what the first three scenes hold, as the engine would load them
// from its scene files. Each object is the blank placeholder that Resources gives for its class (its widget fields
// filled by child objects), with the inspector values the start chain reads set here.
using System;
using System.Collections.Generic;
using UnityEngine;
using Zallezo;

namespace StandInPlayer
{
	public static class Scenes
	{
		public const string Splash = "PreLoad";

		static readonly string[] coreObjects = {
			"SystemSetting", "ApplicationModel", "ProtocolManager", "SocketManager", "SoundManager", "ErrorManager",
			"SceneManager", "StoreManager", "DialogManager", "TutorialController", "LocalMasterManager", "AssetsBundleObj",
			"AdSDKManager", "PlatformServiceManager", "WebViewManager", "QualityManager", "LoadingCircle", "InputMask",
			"OverlayFade", "UIManager", "UIWindowManager", "GORefManager", "TweenManager3D", "NotificationCenter",
		};

		static readonly string[] mainObjects = {
			"HeaderController", "FooterController", "BoxController", "SubSceneTitleManager", "CameraManager",
			"RoomManager", "LightManager", "InsightController", "LadonHeartController", "ASCreatureTemp",
		};

		// The components that objects find on themselves with GetComponent.
		static readonly Dictionary<string, Type[]> sameObject = new Dictionary<string, Type[]> {
			{ "LoadingCircle", new[] { typeof(UIPanel), typeof(Animator) } },
			{ "InputMask", new[] { typeof(UIPanel) } },
			{ "OverlayFade", new[] { typeof(UIPanel) } },
			{ "HeaderController", new[] { typeof(UIPanel) } },
			{ "FooterController", new[] { typeof(UIPanel) } },
			{ "CameraManager", new[] { typeof(UICamera), typeof(BattleCamera3D) } },
			{ "LightManager", new[] { typeof(Animator) } },
		};

		/// <summary>Registers the splash scene, "ApplicationCore" and "Main"; the game API is at host:port.</summary>
		public static void Register(string host, int port)
		{
			// The sub-scene prefabs are whole: the behaviours on their children have their widgets too; some carry more.
			foreach (SubSceneManager.SubSceneInfo info in SubScenes()) {
				StandIn.RegisterPrefab("SubScenes/" + info.prefabName, go => Whole(go));
			}
			// The battle's prefabs: the stage the sub-scene loads is saved inactive; the fields that point back at the stage are set when it runs;
			// a pedestal's number faces have two materials (tens, ones).
			Func<GameObject, GameObject> battle = go => { foreach (MonoBehaviour s in Whole(go).GetComponentsInChildren<MonoBehaviour>(true)) if ((s is BattleStage || s is BattleStageSubScene) && s && s.gameObject != go) UnityEngine.Object.DestroyImmediate(s.gameObject); foreach (PedestalSet p in go.GetComponentsInChildren<PedestalSet>(true)) foreach (Renderer r in new[] { p.wgt.rendAtk, p.wgt.rendDef }) r.sharedMaterials = new[] { Resources.Load<Material>("PedestalTens"), Resources.Load<Material>("PedestalOnes") }; return go; };
			StandIn.RegisterPrefab("SubScenes/BattleStageSubScene", go => { BattleStageSubScene s = battle(go.AddComponent<BattleConnector>().gameObject.AddComponent<FocusSender>().gameObject).GetComponent<BattleStageSubScene>(); s.pools.statusPool.prefab = battle(Resources.Load<GameObject>("PermanentStatusOn3D")); s.widgets.finishPanel.wgt.winContainer.AddComponent<Animator>(); s.widgets.finishPanel.wgt.loseContainer.AddComponent<Animator>(); });
			StandIn.RegisterPrefab("SubScene3Ds/BattleStage", go => { StageController3D s = go.GetComponent<BattleStage>().stage3D; s.gameObject.AddComponent<RimMaterialController>().preMatsPref = Resources.Load<GameObject>("BattleMaterialPack"); s.gameObject.AddComponent<DirectionController3D>(); battle(go).SetActive(false); UnityEngine.Object.DestroyImmediate(s.matCtrl.gameObject); UnityEngine.Object.DestroyImmediate(s.directionCrtl.gameObject); foreach (ObjectPool pool in s.gameObject.GetComponentsInChildren<ObjectPool>(true)) pool.prefab = battle(Resources.Load<GameObject>("DirectionObject")); s.pools.championPool.prefab = battle(Resources.Load<GameObject>("DrawnChampion3D")); s.pools.creaturePool.prefab = battle(Resources.Load<GameObject>("DrawnCreature3D")); });
			StandIn.RegisterPrefab("SubScene3Ds/AnotherWorldBody", go => battle(go));
			StandIn.RegisterPrefab("SubScene3Ds/TimeBoardController", go => battle(go).AddComponent<Animator>());
			StandIn.RegisterPrefab("BattleMaterialPack", go => { go.AddComponent<MeshRenderer>(); foreach (string key in new[] { "selectable", "selected", "actor", "guardSelectable", "bleach" }) go.GetComponent<BattleMaterialPack>().matList.Add(new MaterialPack.MaterialPackElement { key = key, mat = Resources.Load<Material>(key) }); });
			StandIn.RegisterPrefab("SubScene3Ds/BattleBottoms", go => battle(go).GetComponent<BattleBottoms>().wgt.defaultGround.AddComponent<UIEventTrigger>());
			StandIn.RegisterPrefab("SubScene3Ds/HandConsole", go => battle(go).GetComponent<HandConsole>().wgt.consoleMirror.AddComponent<UIEventTrigger>());
			StandIn.RegisterPrefab("SubScenes/LoginSubScene", go => Whole(go).AddComponent<GrowthPushManager>());
			StandIn.RegisterPrefab("SubScene3Ds/DeckBody", go => battle(Whole(Whole(go))));
			StandIn.RegisterPrefab("SubScenes/ChampionListSubScene", go => Whole(go).GetComponent<ChampionListSubScene>().championPrefab = Resources.Load<GameObject>("ChampionChoose"));
			StandIn.RegisterPrefab("SubScenes/DeckCardDetailSubScene", go => { DeckCardDetailSubScene s = Whole(go).GetComponent<DeckCardDetailSubScene>(); foreach (string f in new[] { "viewBtn", "addBtn", "removeBtn", "aspiroiChangeBtn", "unlockBtn", "trialBtn" }) typeof(DeckCardDetailSubScene).GetField(f).SetValue(s, NGUITools.AddChild(go, Resources.Load<GameObject>("UIWidget")).GetComponent<UIWidget>()); });
			StandIn.RegisterPrefab("SubScenes/DeckSearchSubScene", go => { DeckSearchSubScene s = Whole(go).GetComponent<DeckSearchSubScene>(); for (int i = 0; i < 4; i++) s.SaerchBtnslabel.Add(NGUITools.AddChild(go, Resources.Load<GameObject>("UILabel")).GetComponent<UILabel>()); });
			for (int type = 0; type <= 6; type++) StandIn.RegisterPrefab("Prefab/Gem/" + type + "/DrawnCard3D", go => Whole(go));
			StandIn.RegisterPrefab("SubScenes/DeckSelectForEditSubScene", go => Whole(go).GetComponent<DeckSelectForEditSubScene>().deckListPanel.deckPrefab = Resources.Load<GameObject>("DrawnDeck"));
			StandIn.RegisterPrefab("SubScene3Ds/ShopBody", go => { StandIn.FillFields(go.AddComponent<ShopAnimationController>()); foreach (MecanimController m in go.GetComponentsInChildren<MecanimController>(true)) m.gameObject.AddComponent<Animator>(); });
			StandIn.RegisterPrefab("CardPackBase", go => go.AddComponent<UIEventTrigger>());
			StandIn.RegisterPrefab("SubScenes/ChoosePackSubScene", go => Whole(go).GetComponent<ChoosePackSubScene>().packListPanel.packPrefab = Resources.Load<GameObject>("CardPackBase"));
			StandIn.RegisterPrefab("SubScenes/ChooseOpenPackSubScene", go => { ChooseOpenPackSubScene s = Whole(go).GetComponent<ChooseOpenPackSubScene>(); s.packListPanel.packPrefab = Resources.Load<GameObject>("CardPackBase"); typeof(ChooseOpenPackSubScene).GetField("packNumDefs", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(s, new[] { 1, 5, 10 }); });
			StandIn.RegisterPrefab("SubScenes/ShopCoinSubScene", go => NGUITools.AddChild(Whole(go).GetComponent<ShopCoinSubScene>().grid.gameObject, Resources.Load<GameObject>("UIButton")));
			StandIn.RegisterPrefab("Prefab/Dialog/DialogItemPurchase", go => Whole(go).GetComponent<DialogItemPurchase>().grid.gameObject.AddComponent<UIScrollView>());
			StandIn.RegisterPrefab("SubScenes/NormalMatchSubScene", go => Whole(go).AddComponent<MatchingWorker>().GetComponent<NormalMatchSubScene>().deckListPanel.deckPrefab = Resources.Load<GameObject>("DrawnDeck"));
			StandIn.RegisterPrefab("SubScenes/PracticeBattleSubScene", go => Whole(go).AddComponent<MatchingWorker>().GetComponent<PracticeBattleSubScene>().deckListPanel.deckPrefab = Resources.Load<GameObject>("DrawnDeck"));
			// A list row's link back to its screen is set when the row is made; the prefab holds none.
			StandIn.RegisterPrefab("NPCListItem", go => UnityEngine.Object.DestroyImmediate(go.GetComponent<NPCListItem>().pScene.gameObject));
			StandIn.RegisterPrefab("TutorialParam", go => { TutorialParam p = go.AddComponent<UISprite>().GetComponent<TutorialParam>(); foreach (Component c in new Component[] { p.tScene, p.gScene, p.mWorker }) UnityEngine.Object.DestroyImmediate(c.gameObject); });
			StandIn.RegisterPrefab("SubScenes/PracticeChooseSubScene", go => { PracticeChooseSubScene p = go.GetComponent<PracticeChooseSubScene>(); UnityEngine.Object.DestroyImmediate(p.replayManager.gameObject); Whole(go).AddComponent<MatchingWorker>(); p.scrollView.gameObject.AddComponent<UIGrid>(); p.npcPrefab = Whole(Resources.Load<GameObject>("NPCListItem")); });
			StandIn.RegisterPrefab("SubScenes/TutorialSubScene", go => { TutorialButtonFactory f = Whole(go).AddComponent<MatchingWorker>().GetComponent<TutorialSubScene>().factory; f.gameObject.AddComponent<UIScrollView>(); f.TutorialPrefab = Resources.Load<GameObject>("TutorialParam"); });
			StandIn.RegisterPrefab("SubScenes/TournamentSubScene", go => { TournamentSubScene t = Whole(go).GetComponent<TournamentSubScene>(); t.matchList.AddComponent<BattleList>().matchElement = Resources.Load<GameObject>("MatchElement"); StandIn.FillFields(t.matchList.GetComponent<BattleList>()); t.matchList.SetActive(false); Resources.Load<GameObject>("TournamentSubScene/Label").AddComponent<UILabel>().transform.parent = t.tmView.joinBtn.transform; });
			StandIn.RegisterPrefab("SubScenes/TournamentMatchSubScene", go => Whole(go).AddComponent<TournamentMatchingWorker>());
			StandIn.RegisterPrefab("SubScenes/BattleLogSubScene", go => Whole(go).GetComponent<BattleLogSubScene>().battlelogManager.BattleLogPrefab = Resources.Load<GameObject>("LogBase"));
			StandIn.RegisterPrefab("SubScenes/BattleReplaySubScene", go => { BattleReplayManager m = Whole(go).GetComponent<BattleReplaySubScene>().replayManager; m.ReplayPrefab = Whole(Resources.Load<GameObject>("ReplayElement")); m.gridReplay.gameObject.AddComponent<UIScrollView>(); });
			StandIn.RegisterPrefab("SubScenes/ConfigSubScene", go => Whole(go).AddComponent<SocialLogin>());
			StandIn.RegisterPrefab("SubScenes/MessageSubScene", go => Whole(go).GetComponent<MessageSubScene>().messeges.messagePrefab = Resources.Load<GameObject>("MessageBase"));
			StandIn.RegisterPrefab("SubScenes/MainMenuSubScene", go => News(Whole(go).GetComponent<MainMenuSubScene>().newsManager));
			StandIn.RegisterPrefab("Prefab/Dialog/DialogPresentList", go => Whole(go));
			StandIn.RegisterPrefab("SubScenes/QuestListSubScene", go => Whole(go).GetComponent<QuestListSubScene>().questlistManager.questPrefab = Resources.Load<GameObject>("QuestBase"));
			StandIn.RegisterPrefab("SubScenes/QuestSubScene", go => Whole(go).GetComponent<QuestSubScene>().questManager.questPrefab = Resources.Load<GameObject>("QuestBase"));

			StandIn.RegisterScene(Splash, () => {
				PreLoadSceneWorker splash = Place("PreLoadSceneWorker", null).GetComponent<PreLoadSceneWorker>();
				splash.fadeDuration = 0.5f;
				splash.dontFadeDuration = 0.5f;
			});

			StandIn.RegisterScene("ApplicationCore", () => {
				Transform root = Place("ApplicationCore", null).transform;
				foreach (string name in coreObjects) {
					Place(name, root);
				}
				SystemSetting.host = host;
				SystemSetting.port = port;
			});

			StandIn.RegisterScene("Main", () => {
				GameObject root = Place("MainSceneWorker", null);
				root.name = "Main";
				root.AddComponent<SubSceneManager>().subScenes = SubScenes();
				root.GetComponent<SubSceneManager>().optionPartsList.Add(new SubSceneManager.Option3DPartsInfo { name = OptionPartsType.DeckEditor, prefabName = "DeckBody", parentObject = root.GetComponent<MainSceneWorker>().widgets.root3D });
				root.GetComponent<SubSceneManager>().optionPartsList.Add(new SubSceneManager.Option3DPartsInfo { name = OptionPartsType.ShopBody, prefabName = "ShopBody", parentObject = root.GetComponent<MainSceneWorker>().widgets.root3D });
				foreach (OptionPartsType part in new[] { OptionPartsType.BattleStage, OptionPartsType.AnotherWorldBody, OptionPartsType.TimeBoard, OptionPartsType.HandConsole, OptionPartsType.BattleBottoms }) root.GetComponent<SubSceneManager>().optionPartsList.Add(new SubSceneManager.Option3DPartsInfo { name = part, prefabName = part == OptionPartsType.TimeBoard ? "TimeBoardController" : part.ToString(), parentObject = root.GetComponent<MainSceneWorker>().widgets.root3D });
				root.AddComponent<UITweenManager>();
				foreach (string name in mainObjects) {
					Place(name, root.transform);
				}
				BoxController.Widgets box = root.GetComponentInChildren<BoxController>().widgets; box.fieldFrameCollidersObj.AddComponent<UIEventTrigger>(); StandIn.FillFields(box.initDirectionController); UnityEngine.Object.DestroyImmediate(box.initDirectionController.widgets.subScene.gameObject);
			});
		}

		/// <summary>Each SSType that has a sub-scene class, with that class's name as prefab name.</summary>
		static List<SubSceneManager.SubSceneInfo> SubScenes()
		{
			var list = new List<SubSceneManager.SubSceneInfo>();
			foreach (SSType type in Enum.GetValues(typeof(SSType))) {
				string prefab = type + "SubScene";
				if (Type.GetType("Zallezo." + prefab + ", Zallezo") == null) {
					continue;
				}
				SubSceneGroup group = SubSceneGroup.Menu;
				string name = type.ToString();
				if (type == SSType.BattleStage) {
					group = SubSceneGroup.Battle;
				} else if (name.StartsWith("Deck") || type == SSType.CardCollection || type == SSType.ChampionList) {
					group = SubSceneGroup.DeckEditor;
				} else if (name.StartsWith("Shop") || name.Contains("Pack")) {
					group = SubSceneGroup.Shop;
				}
				list.Add(new SubSceneManager.SubSceneInfo { name = type, group = group, prefabName = prefab });
			}
			return list;
		}

		static GameObject Place(string className, Transform parent)
		{
			GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>(className));
			go.name = className;
			Type[] extra;
			if (sameObject.TryGetValue(className, out extra)) {
				foreach (Type type in extra) {
					go.AddComponent(type);
				}
			}
			if (parent != null) {
				go.transform.parent = parent;
			}
			// The footer's gauges and the header's deck-mode toggle are whole in the scene.
			return className == "FooterController" || className == "HeaderController" ? Whole(go) : go;
		}

		/// <summary>The news panel, and its three banner prefabs carrying a NewsBase with its widgets.</summary>
		static void News(NewsManager news)
		{
			news.gameObject.AddComponent<UIPanel>();
			foreach (GameObject banner in new[] { news.bigPrefab, news.normalPrefab, news.noImagePrefab }) {
				StandIn.FillFields(banner.AddComponent<NewsBase>());
			}
		}

		/// <summary>Gives the game's behaviours on the children of a placeholder their widgets too, two more levels.</summary>
		static GameObject Whole(GameObject go)
		{
			for (int level = 0; level < 2; level++) {
				foreach (MonoBehaviour behaviour in go.GetComponentsInChildren<MonoBehaviour>(true)) {
					if (behaviour.transform != go.transform && behaviour.GetType().Assembly == typeof(SceneWorker).Assembly) {
						StandIn.FillFields(behaviour);
					}
				}
			}
			return go;
		}
	}
}
