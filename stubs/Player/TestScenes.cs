// The start (stand-in for the engine's player): the scenes beside the start chain that the code loads by name (the test
// scenes of the login screen and the legacy scenes of SceneName whose worker class is in the code), and the test scenes
// that only the engine's editor opens, under their worker's class name. Each holds its worker and what its code finds;
// opened by itself (no ApplicationCore kept from an earlier scene), a scene worker's scene holds the core too, which the
// worker would otherwise load only after its first Start had looked for it.
using System;
using System.Collections.Generic;
using UnityEngine;
using Zallezo;
using Object = UnityEngine.Object;

namespace StandInPlayer
{
	public static partial class Scenes
	{
		/// <summary>Registers the scenes; the game API (and its files) is at host:port.</summary>
		static void RegisterTestScenes(string host, int port)
		{
			string server = "http://" + host + ":" + port + "/";
			// The login screen's test buttons.
			Scene("_LocalDataTest", "LocalDataTestSceneWorker", go => go.GetComponent<LocalDataTestSceneWorker>().serverFilePath = server + "files/TestData.csv");
			Scene("_ShopTest", "ShopTestSceneWorker", go => {
				ShopTestSceneWorker shop = go.GetComponent<ShopTestSceneWorker>();
				Lights();
				Object.DestroyImmediate(shop.shopCtrl.gameObject);
				GameObject body = (GameObject)Object.Instantiate(Resources.Load<GameObject>("SubScene3Ds/ShopBody"));
				shop.shopCtrl = body.GetComponent<ShopAnimationController>();
				foreach (MecanimController part in body.GetComponentsInChildren<MecanimController>()) {
					shop.pointUpGOList.Add(part.gameObject);
				}
			});
			Scene("_VFXTest", "VFXTestSceneWorker", go => {
				VFXTestSceneWorker vfx = go.GetComponent<VFXTestSceneWorker>();
				Object.DestroyImmediate(vfx.actor);
				Object.DestroyImmediate(vfx.actorPermanent.gameObject);
				vfx.actorPermanent = Creature(go.transform, 0);
				vfx.actor = vfx.actorPermanent.gameObject;
				for (int i = 1; i <= 3; i++) {
					vfx.targetList.Add(Creature(go.transform, i).gameObject);
				}
				Object.DestroyImmediate(vfx.guardBaseDir);
				vfx.guardBaseDir = Resources.Load<GameObject>("GuardDirectionObject");
				vfx.phantomMat = Resources.Load<Material>("phantom");
				vfx.vfxCam.gameObject.AddComponent<Camera>();
			});
			Scene("_PerformanceTest", "PerformanceTestSceneWorker", go => {
				PerformanceTestSceneWorker perf = go.GetComponent<PerformanceTestSceneWorker>();
				Place("ASCreatureTemp", null);
				perf.widgets.cam.gameObject.AddComponent<Camera>();
				foreach (int mid in new[] { 101, 102 }) {
					perf.permList.Add(new PerformanceTestSceneWorker.PermanentPair { mid = mid, cr = Creature(perf.widgets.vfxArea.transform, perf.permList.Count) });
				}
			});

			// The legacy scenes of SceneName whose worker is in the code.
			Scene("MovieTest", "MovieTestSceneWorker", null);
			Scene("Menu", "MenuSceneWorker", go => go.AddComponent<InviteBattleWorker>());
			Scene("Shop", "ShopSceneWorker", go => {
				// The pack rows, copies of a row in the scene, under the grid it finds by name.
				GameObject row = go.GetComponent<ShopSceneWorker>().pref;
				StandIn.PrefabChild(row, "label", typeof(UILabel));
				StandIn.PrefabChild(row, "toggle", typeof(UIToggle));
				new GameObject("Grid").AddComponent<UIGrid>();
			});
			Scene("Friend", "FriendSceneWorker", null);
			Scene("Message", "MessageSceneWorker", null);
			Scene("Replay", "ReplaySceneWorker", go => {
				ReplaySceneWorker replay = go.GetComponent<ReplaySceneWorker>();
				Object.DestroyImmediate(replay.prefabs.replayElement);
				replay.prefabs.replayElement = Resources.Load<GameObject>("ReplayListElement");
			});
			Scene("Tournament", "TournamentSceneWorker", go => Whole(go));
			Scene("TournamentRecord", "TournamentRecordSceneWorker", null);
			Scene("GPSMatch", "GPSMatchSceneWorker", go => go.AddComponent<GPSMatchingWorker>());
			Scene("BattleLoading", "BattleLoadingSceneWorker", null);
			// What the loading worker loads additively: the stage, saved inactive (the battle sub-scene wakes it).
			StandIn.RegisterScene(SceneName.GetName(ScenePattern.BattleStage), () => {
				Object.Instantiate(Resources.Load<GameObject>("SubScene3Ds/BattleStage")).name = "BattleStage";
			});

			// The test scenes that the editor opens.
			Scene("PrtView", "PrtView", go => {
				PrtView view = go.GetComponent<PrtView>();
				Consoles(view, view.windowManager);
				new GameObject("labelStatus").AddComponent<UILabel>();
			});
			Scene("SocketTest2SceneWorker", "SocketTest2SceneWorker", go => {
				SocketTest2SceneWorker test = go.GetComponent<SocketTest2SceneWorker>();
				test.ip = host;
				test.ipLabel.text = host;
				Consoles(test, Place("UIWindowManager", go.transform).GetComponent<UIWindowManager>());
				foreach (string label in new[] { "labelServer", "statusLabel" }) {
					new GameObject(label).AddComponent<UILabel>();
				}
			});
			Scene("SoundTestSceneWorker", "SoundTestSceneWorker", null);
			Scene("VFXEditSceneWorker", "VFXEditSceneWorker", go => {
				VFXEditSceneWorker edit = go.GetComponent<VFXEditSceneWorker>();
				// It lists the effects (the shipped data has no directions).
				edit.listMode = VFXEditSceneWorker.ListMode.VFX;
				edit.mDirect_CSV = Csv(server, "m_direct");
				edit.mDirectVFX_CSV = Csv(server, "m_direct_vfx");
				Stage(go.transform, edit.vfxCam, ref edit.actor, edit.targetList);
				Lights();
			});
			Scene("CardVFXEditSceneWorker", "CardVFXEditSceneWorker", go => {
				CardVFXEditSceneWorker edit = go.GetComponent<CardVFXEditSceneWorker>();
				edit.files = new CardVFXEditSceneWorker.Files { mCard_CSV = Csv(server, "m_card"), mCardEff_CSV = Csv(server, "m_card_effect"), mDirect_CSV = Csv(server, "m_direct"), mDirectVFX_CSV = Csv(server, "m_direct_vfx") };
				Stage(go.transform, edit.wgt.vfxCam, ref edit.actor, edit.targetList);
			});
			Scene("UtilityTestController", "UtilityTestController", go => {
				UtilityTestController test = go.GetComponent<UtilityTestController>();
				test.testStr = "A label whose text runs on past the width of the label and wraps";
				Object.DestroyImmediate(test.dc3D.gameObject);
				test.dc3D = Creature(go.transform, 0);
				Object.DestroyImmediate(test.baseModel);
				test.baseModel = Resources.Load<GameObject>("Creature/c101_low");
				Place("LocalMasterManager", null);
				new GameObject("camera").AddComponent<Camera>();
			});
			Scene("TweenTest", "TweenTest", go => {
				TweenTest test = go.GetComponent<TweenTest>();
				test.duration = 0.3f;
				test.distance = 20f;
				for (int i = 0; i < 3; i++) {
					test.uiList.Add(new RectTweenInfo { rect = Child(go, "GLStandardButton").GetComponent<UISprite>(), delay = 0.01f * i });
				}
			});
			Scene("TestVFX", "TestVFX", go => {
				// The buttons call the battle sub-scene that the scene keeps, inactive.
				TestVFX test = go.GetComponent<TestVFX>();
				test.numVFX = 5;
				test.battle.gameObject.SetActive(false);
				test.scrollView.gameObject.AddComponent<UIPanel>();
				Object.DestroyImmediate(test.cmBtn);
				test.cmBtn = Resources.Load<GameObject>("GLStandardButton");
			});
			Scene("TestBoxController", "TestBoxController", go => {
				TestBoxController box = go.GetComponent<TestBoxController>();
				Object.DestroyImmediate(box.animator.gameObject);
				box.animator = BoxAnimator(go);
			});
		}

		/// <summary>Registers a scene holding the worker's placeholder, then what the builder adds.</summary>
		static void Scene(string name, string worker, Action<GameObject> build)
		{
			StandIn.RegisterScene(name, () => {
				GameObject go = Place(worker, null);
				if (build != null) {
					build(go);
				}
				if (go.GetComponent<SceneWorker>() && !GameObject.Find("ApplicationCore")) {
					core();
				}
			});
		}

		/// <summary>The lights and cameras of Main, which the 3D test scenes play with.</summary>
		static void Lights()
		{
			Place("LightManager", null);
			Place("CameraManager", null);
		}

		/// <summary>A statue on its pedestal, as the battle stage's pool makes them, in a row.</summary>
		static DrawnCreature3D Creature(Transform parent, int n)
		{
			GameObject go = (GameObject)Object.Instantiate(Battle(Resources.Load<GameObject>("DrawnCreature3D")));
			go.transform.parent = parent;
			go.transform.localPosition = new Vector3(n * 0.1f, 0f, 0f);
			return go.GetComponent<DrawnCreature3D>();
		}

		/// <summary>The console of a test scene: the debug menu, whose UI root the window manager opens the alert (its window 0) in.</summary>
		static void Consoles(SceneWorker scene, UIWindowManager windows)
		{
			windows.staticWindows = new[] { Resources.Load<GameObject>("CommonAlert") };
			DebugMenu menu = Place("DebugMenu", null).GetComponent<DebugMenu>();
			Object.DestroyImmediate(menu.scene.gameObject);
			menu.scene = scene;
		}

		/// <summary>A master table that an editor scene holds as a text asset: the CSV that the game server serves.</summary>
		static TextAsset Csv(string server, string table)
		{
			using (var http = new System.Net.Http.HttpClient()) {
				return new TextAsset(http.GetStringAsync(server + "files/master/" + table + ".csv").Result);
			}
		}

		/// <summary>An effect editor's stage: its camera, an actor and two targets.</summary>
		static void Stage(Transform parent, VFXCamera camera, ref GameObject actor, List<GameObject> targets)
		{
			camera.gameObject.AddComponent<Camera>();
			Object.DestroyImmediate(actor);
			actor = Creature(parent, 0).gameObject;
			targets.Add(Creature(parent, 1).gameObject);
			targets.Add(Creature(parent, 2).gameObject);
		}
	}
}
