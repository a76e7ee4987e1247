// The start (stand-in for the engine's player): what the game's prefabs carry beside the blank placeholder that
// Resources gives for their class, as far as the jobs reach them: the components the code takes with GetComponent, the
// row and part prefabs their inspector fields name, and the inspector values the code reads.
using System;
using System.Reflection;
using UnityEngine;
using Zallezo;
using Object = UnityEngine.Object;

namespace StandInPlayer
{
	public static partial class Scenes
	{
		static void RegisterPrefabs()
		{
			// The sub-scene prefabs are whole: the behaviours on their children have their widgets too.
			foreach (SubSceneManager.SubSceneInfo info in SubScenes()) {
				StandIn.RegisterPrefab("SubScenes/" + info.prefabName, go => Whole(go));
			}
			for (int type = 0; type <= 6; type++) {
				StandIn.RegisterPrefab("Prefab/Gem/" + type + "/DrawnCard3D", go => Gem(go));
			}

			// Start and menu.
			StandIn.RegisterPrefab("SubScenes/LoginSubScene", go => LoginDebug(Whole(go)).AddComponent<GrowthPushManager>());
			StandIn.RegisterPrefab("SubScenes/MainMenuSubScene", go => {
				MainMenuSubScene menu = Whole(go).AddComponent<InviteBattleWorker>().GetComponent<MainMenuSubScene>();
				menu.title = "MENU";
				News(menu.newsManager);
			});
			StandIn.RegisterPrefab("SubScenes/ConfigSubScene", go => {
				// The volume sliders call their handlers when moved.
				ConfigSubScene config = Whole(go).AddComponent<SocialLogin>().GetComponent<ConfigSubScene>();
				config.bgm.onChange.Add(new EventDelegate(config, "OnBGMValueChange"));
				config.se.onChange.Add(new EventDelegate(config, "OnSeValueChange"));
			});
			StandIn.RegisterPrefab("SubScenes/QuestListSubScene", go => {
				Whole(go).GetComponent<QuestListSubScene>().questlistManager.questPrefab = Resources.Load<GameObject>("QuestBase");
			});
			StandIn.RegisterPrefab("SubScenes/QuestSubScene", go => {
				Whole(go).GetComponent<QuestSubScene>().questManager.questPrefab = Resources.Load<GameObject>("QuestBase");
			});

			// Decks and cards.
			StandIn.RegisterPrefab("SubScene3Ds/DeckBody", go => DeckBody(Battle(Whole(Whole(go)))));
			StandIn.RegisterPrefab("SubScenes/DeckSelectForEditSubScene", go => {
				Whole(go).GetComponent<DeckSelectForEditSubScene>().deckListPanel.deckPrefab = Resources.Load<GameObject>("DrawnDeck");
			});
			StandIn.RegisterPrefab("SubScenes/ChampionListSubScene", go => {
				Whole(go).GetComponent<ChampionListSubScene>().championPrefab = Resources.Load<GameObject>("ChampionChoose");
			});
			StandIn.RegisterPrefab("SubScenes/DeckCardDetailSubScene", go => {
				// Its buttons are UIRect fields, which a placeholder leaves empty.
				DeckCardDetailSubScene scene = Battle(go).GetComponent<DeckCardDetailSubScene>();
				foreach (string field in new[] { "viewBtn", "addBtn", "removeBtn", "aspiroiChangeBtn", "unlockBtn", "trialBtn" }) {
					typeof(DeckCardDetailSubScene).GetField(field).SetValue(scene, StandIn.PrefabChild(go, field, typeof(UIWidget)).GetComponent<UIWidget>());
				}
				Detail(scene);
			});
			StandIn.RegisterPrefab("SubScenes/DeckSearchSubScene", go => Search(Whole(go).GetComponent<DeckSearchSubScene>()));

			// Shop.
			StandIn.RegisterPrefab("CardPackBase", go => go.AddComponent<UIEventTrigger>());
			StandIn.RegisterPrefab("SubScenes/ChoosePackSubScene", go => {
				Whole(go).GetComponent<ChoosePackSubScene>().packListPanel.packPrefab = Resources.Load<GameObject>("CardPackBase");
			});
			StandIn.RegisterPrefab("SubScenes/ChooseOpenPackSubScene", go => {
				ChooseOpenPackSubScene scene = Whole(go).GetComponent<ChooseOpenPackSubScene>();
				scene.packListPanel.packPrefab = Resources.Load<GameObject>("CardPackBase");
				// The pack counts offered, an inspector value the code leaves empty.
				typeof(ChooseOpenPackSubScene).GetField("packNumDefs", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(scene, new[] { 1, 5, 10 });
			});
			StandIn.RegisterPrefab("SubScenes/ShopCoinSubScene", go => Child(Whole(go).GetComponent<ShopCoinSubScene>().grid.gameObject, "UIButton"));

			// Play menu and matching. A list row's link back to its screen is set when the row is made; the prefab holds none.
			StandIn.RegisterPrefab("SubScenes/NormalMatchSubScene", go => {
				Whole(go).AddComponent<MatchingWorker>().GetComponent<NormalMatchSubScene>().deckListPanel.deckPrefab = Resources.Load<GameObject>("DrawnDeck");
			});
			StandIn.RegisterPrefab("SubScenes/PracticeBattleSubScene", go => {
				Whole(go).AddComponent<MatchingWorker>().GetComponent<PracticeBattleSubScene>().deckListPanel.deckPrefab = Resources.Load<GameObject>("DrawnDeck");
			});
			StandIn.RegisterPrefab("NPCListItem", go => Object.DestroyImmediate(go.GetComponent<NPCListItem>().pScene.gameObject));
			StandIn.RegisterPrefab("SubScenes/PracticeChooseSubScene", go => {
				PracticeChooseSubScene scene = go.GetComponent<PracticeChooseSubScene>();
				Object.DestroyImmediate(scene.replayManager.gameObject);
				Whole(go).AddComponent<MatchingWorker>();
				scene.scrollView.gameObject.AddComponent<UIGrid>();
				scene.npcPrefab = Frames(Whole(Resources.Load<GameObject>("NPCListItem")));
			});
			StandIn.RegisterPrefab("TutorialParam", go => {
				TutorialParam param = go.AddComponent<UISprite>().GetComponent<TutorialParam>();
				foreach (Component link in new Component[] { param.tScene, param.gScene, param.mWorker }) {
					Object.DestroyImmediate(link.gameObject);
				}
			});
			StandIn.RegisterPrefab("SubScenes/TutorialSubScene", go => {
				TutorialButtonFactory factory = Whole(go).AddComponent<MatchingWorker>().GetComponent<TutorialSubScene>().factory;
				factory.gameObject.AddComponent<UIScrollView>();
				factory.TutorialPrefab = Resources.Load<GameObject>("TutorialParam");
			});
			StandIn.RegisterPrefab("SubScenes/TournamentSubScene", go => {
				TournamentSubScene scene = Whole(go).GetComponent<TournamentSubScene>();
				BattleList matches = scene.matchList.AddComponent<BattleList>();
				matches.matchElement = Resources.Load<GameObject>("MatchElement");
				StandIn.FillFields(matches);
				scene.matchList.SetActive(false);
				Resources.Load<GameObject>("TournamentSubScene/Label").AddComponent<UILabel>().transform.parent = scene.tmView.joinBtn.transform;
			});
			StandIn.RegisterPrefab("SubScenes/TournamentMatchSubScene", go => Whole(go).AddComponent<TournamentMatchingWorker>());

			// Friends, messages, logs and replays.
			StandIn.RegisterPrefab("SubScenes/BattleLogSubScene", go => {
				Whole(go).GetComponent<BattleLogSubScene>().battlelogManager.BattleLogPrefab = Resources.Load<GameObject>("LogBase");
			});
			StandIn.RegisterPrefab("SubScenes/BattleReplaySubScene", go => {
				BattleReplayManager replays = Whole(go).GetComponent<BattleReplaySubScene>().replayManager;
				replays.ReplayPrefab = Frames(Whole(Resources.Load<GameObject>("ReplayElement")));
				replays.gridReplay.gameObject.AddComponent<UIScrollView>();
			});

			// The battle: the stage the sub-scene loads is saved inactive, with its pools' prefabs.
			StandIn.RegisterPrefab("SubScenes/BattleStageSubScene", go => {
				go.AddComponent<BattleConnector>();
				go.AddComponent<FocusSender>();
				BattleStageSubScene scene = Battle(go).GetComponent<BattleStageSubScene>();
				ChatButtons(scene);
				scene.pools.statusPool.prefab = Battle(Resources.Load<GameObject>("PermanentStatusOn3D"));
				BattleFinishPanel.Widgets finish = scene.widgets.finishPanel.wgt;
				foreach (GameObject result in new[] { finish.winContainer, finish.loseContainer, finish.gambitWinContainer, finish.gambitLoseContainer }) {
					result.AddComponent<Animator>();
				}
				// Each card detail panel is a UIPanel; the focus eye is hidden until a focus shows it.
				foreach (CardDetailPanel detail in new[] { scene.widgets.cardDetailPanel_L, scene.widgets.cardDetailPanel_C, scene.widgets.cardDetailPanel_R }) {
					detail.gameObject.AddComponent<UIPanel>();
				}
				scene.widgets.eyeIcon.gameObject.SetActive(false);
			});
			StandIn.RegisterPrefab("SubScene3Ds/BattleStage", go => {
				StageController3D stage = go.GetComponent<BattleStage>().stage3D;
				stage.gameObject.AddComponent<RimMaterialController>().preMatsPref = Resources.Load<GameObject>("BattleMaterialPack");
				stage.gameObject.AddComponent<DirectionController3D>();
				Battle(go).SetActive(false);
				Object.DestroyImmediate(stage.matCtrl.gameObject);
				Object.DestroyImmediate(stage.directionCrtl.gameObject);
				foreach (ObjectPool pool in stage.gameObject.GetComponentsInChildren<ObjectPool>(true)) {
					pool.prefab = Battle(Resources.Load<GameObject>("DirectionObject"));
				}
				stage.pools.championPool.prefab = Battle(Resources.Load<GameObject>("DrawnChampion3D"));
				stage.pools.creaturePool.prefab = Battle(Resources.Load<GameObject>("DrawnCreature3D"));
				Directions(stage.GetComponent<DirectionController3D>());
			});
			StandIn.RegisterPrefab("SubScene3Ds/AnotherWorldBody", go => HandPoints(Battle(go)));
			StandIn.RegisterPrefab("SubScene3Ds/TimeBoardController", go => Battle(go).AddComponent<Animator>());
			StandIn.RegisterPrefab("SubScene3Ds/BattleBottoms", go => Markers(Battle(go).GetComponent<BattleBottoms>()).wgt.defaultGround.AddComponent<UIEventTrigger>());
			StandIn.RegisterPrefab("SubScene3Ds/HandConsole", go => DeckGems(HandPoints(Battle(go)).GetComponent<HandConsole>()).wgt.consoleMirror.AddComponent<UIEventTrigger>());
			StandIn.RegisterPrefab("BattleMaterialPack", go => {
				go.AddComponent<MeshRenderer>();
				foreach (string key in new[] { "selectable", "selected", "actor", "guardSelectable", "bleach" }) {
					go.GetComponent<BattleMaterialPack>().matList.Add(new MaterialPack.MaterialPackElement { key = key, mat = Resources.Load<Material>(key) });
				}
			});
			RegisterPlay();
			RegisterSocial();
			RegisterDebug();
			RegisterShop();
			RegisterDeck();
			RegisterBattle();
		}

		/// <summary>
		/// A whole battle prefab: the fields that point back at the stage or its sub-scene are set when it runs, so the
		/// prefab holds none; a pedestal's number faces have two materials (tens, ones).
		/// </summary>
		static GameObject Battle(GameObject go)
		{
			foreach (MonoBehaviour behaviour in Whole(go).GetComponentsInChildren<MonoBehaviour>(true)) {
				if ((behaviour is BattleStage || behaviour is BattleStageSubScene) && behaviour && behaviour.gameObject != go) {
					Object.DestroyImmediate(behaviour.gameObject);
				}
			}
			foreach (PedestalSet pedestal in go.GetComponentsInChildren<PedestalSet>(true)) {
				foreach (Renderer face in new[] { pedestal.wgt.rendAtk, pedestal.wgt.rendDef }) {
					face.sharedMaterials = new[] { Resources.Load<Material>("PedestalTens"), Resources.Load<Material>("PedestalOnes") };
				}
			}
			return go;
		}

		/// <summary>The news panel, and its three banner prefabs carrying a NewsBase with its widgets.</summary>
		static void News(NewsManager news)
		{
			news.gameObject.AddComponent<UIPanel>();
			foreach (GameObject banner in new[] { news.bigPrefab, news.normalPrefab, news.noImagePrefab }) {
				StandIn.FillFields(banner.AddComponent<NewsBase>());
			}
		}

		static GameObject Child(GameObject parent, string prefab)
		{
			return NGUITools.AddChild(parent, Resources.Load<GameObject>(prefab));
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
