using System.Collections.Generic;
using System.IO;
using debugging;
using StandInPlayer;
using UnityEngine;
using Xunit;

namespace Zallezo.Tests
{
	public class DebugToolTests
	{
		[Fact]
		public void TheLoggerShowsOnlyTheTypesAndLevelsTheDebugSettingsName()
		{
			using (var client = new Client()) {
				var lines = new List<string>();
				// The callback is set before Initialize, so the "Logger types" line it writes is
				// caught too.
				Application.RegisterLogCallback((text, stack, type) => lines.Add(text));
				TypeDatabase types = Resources.Load<TypeDatabase>("DebugTypes");
				// With level 1 and types 0 and 8, Log(text, type, level) shows only a listed type
				// at level 1 or more: (8, 1) shows, (8, 0) and (3, 5) do not. LogWarning has no
				// type and always shows.
				types.logLevel = 1;
				types.logTypes = new List<int> { 0, 8 };
				try {
					DebugSettings.OVERRIDE_SETTINGS = true;
					DebugSettings.Initialize();
					Debug.Log("shown", 8, 1);
					Debug.Log("low level", 8, 0);
					Debug.Log("other type", 3, 5);
					Debug.LogWarning("plain");
				} finally {
					// The settings and the Logger's fields are static. They are put back so later
					// tests log as usual.
					DebugSettings.OVERRIDE_SETTINGS = false;
					Logger.shownTypes = new Stack<int>();
					Logger.logLevel = 0;
				}
				// shownTypes is a Stack, so types pushed as 0 then 8 are listed 8,0.
				Assert.Equal(new[] { "Logger types : 8,0,", "shown", "plain" }, lines.ToArray());
			}
		}

		static LoginSubScene Login(Client client)
		{
			PlayerPrefs.SetInt(PPKey.FirstLogin, 0);
			StandIn.LoadSceneNow(Scenes.Splash);
			Assert.True(client.RunUntil(() => Object.FindObjectOfType<LoginSubScene>() != null));
			return Object.FindObjectOfType<LoginSubScene>();
		}

		static void Press(Client client, params string[] buttons)
		{
			foreach (string button in buttons) {
				StandIn.PressGuiButton(button);
				// One frame at 30 frames a second after each press lets the next button's GUI
				// appear.
				client.Run(1f / 30f);
			}
		}

		[Fact]
		public void TheLoginScreensLocalDataTestSavesTheServersCsvAndReadsItBack()
		{
			using (var client = new Client()) {
				Login(client).OnClickTest();
				Assert.True(client.RunUntil(() => Object.FindObjectOfType<LocalDataTestSceneWorker>() != null));
				// The worker gets a moment to draw its GUI before buttons are pressed.
				client.Run(0.1f);
				var lines = new List<string>();
				// The callback is set only after the scene's worker has woken, because the worker
				// takes the log when it wakes.
				Application.RegisterLogCallback((text, stack, type) => lines.Add(text));
				Press(client, "Output CurrentData", "Download CSV");
				Assert.True(client.RunUntil(() => lines.Contains("Save was completed."), 5));
				Press(client, "Load LocalData", "Output CurrentData");

				Assert.Equal(new[] { "TestData.csv" }, client.Server.FileRequests.ToArray());
				Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "TestData.asset")));
				// The second name holds a comma and quotes. Both rows must read back the same from
				// the download and from the saved asset.
				string alpha = "id:1 name:Alpha", beta = "id:2 name:Be, \"ta\"";
				// Output before any download reports no data.
				Assert.Equal(new[] { "CurrentData is null.", "Download was started." }, lines.GetRange(0, 2).ToArray());
				Assert.Equal(new[] { alpha, beta, "Save was completed." }, lines.GetRange(lines.IndexOf("Download was completed.") + 1, 3).ToArray());
				Assert.Equal(new[] { "Load localdata was completed.", alpha, beta }, lines.GetRange(lines.Count - 3, 3).ToArray());
			}
		}

		[Fact]
		public void TheLoginIdDbgOpensTheDebugPanelWhoseButtonsWork()
		{
			using (var client = new Client()) {
				LoginSubScene login = Login(client);
				login.widgets.inputId.value = "dbg";
				login.OnClickStartButton();
				login.OnClickStartButton();
				DebugPerformancePanel panel = Object.FindObjectOfType<DebugPerformancePanel>();
				// The open panel masks input; closing it lifts the mask again.
				Assert.True(InputMask.enabled);
				Assert.Equal(1, QualitySettings.GetQualityLevel());

				// The second "ON/OFF" of the tab is the shadow's.
				Press(client, "GRAPHICS", "Low", "ON/OFF#2", "CLOSE");
				Assert.Equal(0, QualitySettings.GetQualityLevel());
				Assert.Equal(LightShadows.Hard, Object.FindObjectOfType<LightManager>().wgt.mainLight.shadows);
				Assert.False(panel.gameObject.activeSelf);
				Assert.False(InputMask.enabled);
				// The dbg login never reaches the server.
				Assert.Empty(client.Server.ApiCalls);
			}
		}

		[Fact]
		public void ThePrtViewSceneSendsItsRequestsToTheServerAndShowsTheReplies()
		{
			using (var client = new Client()) {
				// The master tables of an earlier login are kept.
				foreach (string csv in Directory.GetFiles(Path.Combine(client.Server.DataFolder, "files", "master"))) {
					LocalMasterManager.SaveLocalData(Path.GetFileNameWithoutExtension(csv), File.ReadAllText(csv));
				}
				StandIn.LoadSceneNow("PrtView");
				client.Run(0.1f);
				PrtView view = Object.FindObjectOfType<PrtView>();
				view.login();
				// The login's alert is awaited so that the game start follows a finished login.
				Assert.True(client.RunUntil(() => Object.FindObjectOfType<CommonAlert>() != null));
				view.gameStart();
				Assert.True(client.RunUntil(() => view.prms.cards != null));

				Assert.Equal(new[] { "Login", "GameStart" }, client.Server.ApiCalls.ToArray());
				// Requests[0] is the login, sent with the scene's own id.
				Assert.Equal("debuguser2", client.Server.Requests[0].Map["id"]);
				Assert.Equal(3, view.prms.cards.Count);
				// The game start's reply replaces the login's in a new alert.
				Object[] alerts = Object.FindObjectsOfType(typeof(CommonAlert));
				Assert.Contains("<userName>Player</userName>", ((CommonAlert)alerts[alerts.Length - 1]).GetComponentInChildren<UILabel>().text);
				// The debug menu's reply view, hidden again, closes the alerts.
				Press(client, "Debug", "Show Res", "Hide Res");
				Assert.True(client.RunUntil(() => Object.FindObjectOfType<CommonAlert>() == null, 2));
			}
		}

		[Fact]
		public void TheLoginScreensPerformanceTestAfterALoginLoadsItsStatuesAndPlaysEffects()
		{
			using (var client = new Client()) {
				client.StartToMainMenu();
				PlayerPrefs.SetInt(PPKey.FirstLogin, 0);
				MonoBehaviourSingleton<SceneManager>.Instance.Logout();
				Assert.True(client.RunUntil(() => Object.FindObjectOfType<LoginSubScene>() != null));
				Object.FindObjectOfType<LoginSubScene>().OnPerfTestClick();
				// Both statues must be loaded and the c102 low model placed before the effects are
				// tried.
				Assert.True(client.RunUntil(() => Object.FindObjectsOfType(typeof(DrawnCreature3D)).Length == 2 && GameObject.Find("c102_low(Clone)") != null));
				Assert.Contains("bundles/Standalone/common_shaders.unity3d", client.Server.FileRequests);

				Press(client, "settings", "VFX - OFF");
				Assert.True(client.RunUntil(() => Object.FindObjectOfType<VFXController>() != null, 2));
			}
		}

		[Fact]
		public void F8ShowsAndHidesTheCoresConsole()
		{
			using (var client = new Client()) {
				StandIn.LoadSceneNow(Scenes.Splash);
				Assert.True(client.RunUntil(() => Object.FindObjectOfType<ApplicationCore>() != null));
				client.Run(0.1f);
				GameObject console = Object.FindObjectOfType<ApplicationCore>().guiconsole;
				Assert.False(console.activeSelf);
				StandIn.PressKey(KeyCode.F8);
				client.Run(1f / 30f);
				Assert.True(console.activeSelf);
			}
		}

		[Theory]
		[InlineData("_LocalDataTest")]
		[InlineData("_ShopTest")]
		[InlineData("_VFXTest")]
		[InlineData("MovieTest")]
		[InlineData("SocketTest2SceneWorker")]
		[InlineData("SoundTestSceneWorker")]
		[InlineData("VFXEditSceneWorker")]
		[InlineData("CardVFXEditSceneWorker")]
		[InlineData("UtilityTestController")]
		[InlineData("TweenTest")]
		[InlineData("TestVFX")]
		[InlineData("TestBoxController")]
		public void ATestSceneStartsByNameWithoutAnError(string scene)
		{
			using (var client = new Client()) {
				var errors = new List<string>();
				// Anything above a warning counts as an error.
				Application.LogCallback onLog = (text, stack, type) => { if (type != LogType.Log && type != LogType.Warning) errors.Add(text); };
				Application.RegisterLogCallback(onLog);
				StandIn.LoadSceneNow(scene);
				// A scene's worker takes the log when it wakes.
				Application.RegisterLogCallback(onLog);
				// One second lets the scene's Start and first updates run.
				client.Run(1f);
				Assert.Empty(errors);
			}
		}

		[Fact]
		public void TheLocalDataStoreKeepsValuesAndWritesAndReadsFilesInTheBackground()
		{
			using (var client = new Client()) {
				LocalDataManager store = LocalDataManager.Instance;
				store.saveValue("volume", 0.5f);
				store.saveData("deck", new DeckInfo { deckId = 3, deckName = "Mine" });
				Assert.Equal(0.5f, store.getValue("volume", typeof(float)));
				Assert.Equal("Mine", ((DeckInfo)store.getData("deck")).deckName);

				var events = new List<string>();
				byte[] read = null;
				store.writeFinishHandler += () => events.Add("written");
				store.readFinishHandler += data => { events.Add("read"); read = data; };
				store.errorHandler += message => events.Add("error");
				store.writeToText("note.txt", "hello");
				// The write and the read finish in the background, so events are counted instead
				// of awaited.
				Assert.True(client.RunUntil(() => events.Count == 1, 5));
				store.readFromText("note.txt");
				Assert.True(client.RunUntil(() => events.Count == 2, 5));
				// Text is written as UTF-16, so the bytes read back are decoded with
				// Encoding.Unicode.
				Assert.Equal("hello", System.Text.Encoding.Unicode.GetString(read));
				store.readData("missing.bin");
				// A missing file raises the error and then a read with null data: 2 events become
				// 4.
				Assert.True(client.RunUntil(() => events.Count == 4, 5));
				Assert.Equal(new[] { "written", "read", "error", "read" }, events.ToArray());
				Assert.Null(read);
			}
		}
	}
}
