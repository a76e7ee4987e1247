// The start (stand-in for the engine's player): what the first three scenes hold, as the engine would load them
// from its scene files. Each object is the blank placeholder that Resources gives for its class (its widget fields
// filled by child objects), with the inspector values the start chain reads set here.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Zallezo;

namespace StandInPlayer
{
	public static partial class Scenes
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
			{ "CameraManager", new[] { typeof(UICamera), typeof(BattleCamera3D), typeof(VFXCamera) } },
			{ "LightManager", new[] { typeof(Animator) } },
		};

		static Action core;

		/// <summary>Registers the splash scene, "ApplicationCore" and "Main"; the game API is at host:port.</summary>
		public static void Register(string host, int port)
		{
			RegisterPrefabs();

			StandIn.RegisterScene(Splash, () => {
				PreLoadSceneWorker splash = Place("PreLoadSceneWorker", null).GetComponent<PreLoadSceneWorker>();
				splash.fadeDuration = 0.5f;
				splash.dontFadeDuration = 0.5f;
			});

			// The server settings' presets, each at the game-server stand-in; Awake takes the Release one.
			StandIn.RegisterPrefab("SystemSetting", go => {
				var presets = (List<SystemSetting.SettingData>)typeof(SystemSetting).GetField("defaultDataList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(go.GetComponent<SystemSetting>());
				foreach (Zallezo.PublishType type in new[] { Zallezo.PublishType.Develop, Zallezo.PublishType.Public, Zallezo.PublishType.Release }) {
					presets.Add(new SystemSetting.SettingData { publishType = type, host = host, port = port });
				}
			});
			StandIn.RegisterScene("ApplicationCore", core = () => {
				Transform root = Place("ApplicationCore", null).transform;
				foreach (string name in coreObjects) {
					Place(name, root);
				}
			});

			StandIn.RegisterScene("Main", () => {
				GameObject root = Place("MainSceneWorker", null);
				root.name = "Main";
				SubSceneManager manager = root.AddComponent<SubSceneManager>();
				manager.subScenes = SubScenes();
				// The 3D parts the sub-scenes load, under the 3D root.
				foreach (OptionPartsType part in new[] { OptionPartsType.DeckEditor, OptionPartsType.ShopBody, OptionPartsType.BattleStage,
						OptionPartsType.AnotherWorldBody, OptionPartsType.TimeBoard, OptionPartsType.HandConsole, OptionPartsType.BattleBottoms }) {
					string prefab = part == OptionPartsType.DeckEditor ? "DeckBody" : part == OptionPartsType.TimeBoard ? "TimeBoardController" : part.ToString();
					manager.optionPartsList.Add(new SubSceneManager.Option3DPartsInfo { name = part, prefabName = prefab, parentObject = root.GetComponent<MainSceneWorker>().widgets.root3D });
				}
				root.AddComponent<UITweenManager>();
				foreach (string name in mainObjects) {
					Place(name, root.transform);
				}
				// The footer's gauges (each 120 wide): all four on the main menu, stamina and stamina items on the other screens.
				FooterController footer = root.GetComponentInChildren<FooterController>();
				var gauges = new List<UIWidget>();
				foreach (Component gauge in new Component[] { footer.insight, footer.itemInsight, footer.rating, footer.ladonHeart }) {
					UIWidget widget = gauge.gameObject.AddComponent<UIWidget>();
					widget.width = 120;
					gauges.Add(widget);
				}
				foreach (SubSceneManager.SubSceneInfo info in manager.subScenes) {
					footer.footerWidgets.Add(new FooterController.FooterWidgets { sceneType = info.name, drawFooter = info.name == SSType.MainMenu ? gauges : gauges.GetRange(0, 2) });
				}
				// The header works on the scene's one deck editor.
				HeaderController header = root.GetComponentInChildren<HeaderController>();
				UnityEngine.Object.DestroyImmediate(header._deckEditor.gameObject);
				header._deckEditor = root.GetComponent<MainSceneWorker>().widgets.deckEditor;
				// The box's field colliders take touches; its opening direction is whole, without a sub-scene of its own.
				// The box's animator is on the box; each cover state's clip ends with its MoveComplete event.
				BoxController boxController = root.GetComponentInChildren<BoxController>();
				UnityEngine.Object.DestroyImmediate(boxController.animator.gameObject);
				boxController.animator = BoxAnimator(boxController.gameObject);
				StandIn.AddClipEvent(boxController.animator, "state", 0.5f, "MoveComplete");
				BoxController.Widgets box = boxController.widgets;
				box.fieldFrameCollidersObj.AddComponent<UIEventTrigger>();
				// The opponent's played gem is animated in the box.
				box.opponentGemPlayObj.AddComponent<Animator>();
				StandIn.FillFields(box.initDirectionController);
				UnityEngine.Object.DestroyImmediate(box.initDirectionController.widgets.subScene.gameObject);
				DebugPanel(root);
			});
			RegisterTestScenes(host, port);
		}

		/// <summary>Each SSType that has a sub-scene class, with that class's name as prefab name; the Message overlay (the
		/// main menu's Friend button) is the friend screen, whose windows hold the message list.</summary>
		static List<SubSceneManager.SubSceneInfo> SubScenes()
		{
			var list = new List<SubSceneManager.SubSceneInfo>();
			foreach (SSType type in Enum.GetValues(typeof(SSType))) {
				string prefab = type == SSType.Message ? "FriendSubScene" : type + "SubScene";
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

		/// <summary>The box's animator with its controller's transitions: the state named by BoxState follows the "state"
		/// value, from normal.</summary>
		static Animator BoxAnimator(GameObject go)
		{
			Animator animator = go.AddComponent<Animator>();
			foreach (Zallezo.BoxState state in Enum.GetValues(typeof(Zallezo.BoxState))) {
				StandIn.AddTransition(animator, "state", (int)state, state.ToString());
			}
			animator.Play(Zallezo.BoxState.normal.ToString());
			return animator;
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
	}
}
