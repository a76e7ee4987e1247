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
				Application.RegisterLogCallback((text, stack, type) => lines.Add(text));
				TypeDatabase types = Resources.Load<TypeDatabase>("DebugTypes");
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
					DebugSettings.OVERRIDE_SETTINGS = false;
					Logger.shownTypes = new Stack<int>();
					Logger.logLevel = 0;
				}
				Assert.Equal(new[] { "Logger types : 8,0,", "shown", "plain" }, lines.ToArray());
			}
		}

		[Fact]
		public void TheLocalDataTestSceneSavesACsvTableAndLoadsItBack()
		{
			using (var client = new Client()) {
				StandIn.RegisterScene("_LocalDataTest", () => Object.Instantiate(Resources.Load<GameObject>("LocalDataTestSceneWorker")));
				PlayerPrefs.SetInt(PPKey.FirstLogin, 0);
				StandIn.LoadSceneNow(Scenes.Splash);
				Assert.True(client.RunUntil(() => Object.FindObjectOfType<LoginSubScene>() != null));
				Object.FindObjectOfType<LoginSubScene>().OnClickTest();
				Assert.True(client.RunUntil(() => Object.FindObjectOfType<LocalDataTestSceneWorker>() != null));
				client.Run(0.1f);

				var lines = new List<string>();
				Application.RegisterLogCallback((text, stack, type) => lines.Add(text));
				GameObject scene = Object.FindObjectOfType<LocalDataTestSceneWorker>().gameObject;
				scene.SendMessage("OutputCurrentData");
				scene.SendMessage("SaveAssetByCSV", "id,name\n1,Alpha\n2,\"Be, \"\"ta\"\"\"\n");
				scene.SendMessage("LoadLocalData");
				scene.SendMessage("OutputCurrentData");

				Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "TestData.asset")));
				string alpha = "id:1 name:Alpha", beta = "id:2 name:Be, \"ta\"";
				Assert.Equal(new[] { "CurrentData is null.", alpha, beta, "Save was completed.", "Load localdata was completed.", alpha, beta }, lines.ToArray());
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
				Assert.True(client.RunUntil(() => events.Count == 1, 5));
				store.readFromText("note.txt");
				Assert.True(client.RunUntil(() => events.Count == 2, 5));
				Assert.Equal("hello", System.Text.Encoding.Unicode.GetString(read));
				store.readData("missing.bin");
				Assert.True(client.RunUntil(() => events.Count == 4, 5));
				Assert.Equal(new[] { "written", "read", "error", "read" }, events.ToArray());
				Assert.Null(read);
			}
		}
	}
}
