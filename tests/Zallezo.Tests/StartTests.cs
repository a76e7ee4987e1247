/*
 * Runs the client's start-up against the server and checks the login API order, reuse of the
 * stored account and quality on a later run, the hidden server panel, and the downloads of asset
 * bundles and master tables. RestartToLogin simulates a new run of the program inside one test, so
 * only what PlayerPrefs held carries over. AtMainMenu is the wait condition for a finished start:
 * the main menu sub-scene is current and input is no longer masked.
 */
using System.IO;
using System.Linq;
using GameServer;
using StandInPlayer;
using UnityEngine;
using Xunit;

namespace Zallezo.Tests
{
	public class StartTests
	{
		[Fact]
		public void TheStartLogsInLoadsTheMasterDataAndShowsTheMainMenu()
		{
			using (var client = new Client()) {
				client.StartToMainMenu();

				// The first four API calls, in order, form the login chain.
				Assert.Equal(new[] { "Account", "Session", "Login", "GameStart" }, client.Server.ApiCalls.GetRange(0, 4).ToArray());
				Assert.Equal("Player", ApplicationModel.Instance.userInfo.userName);
				Assert.True(ApplicationModel.Instance.isLoggedIn);
				// Card 101's name shows the master data was loaded.
				Assert.Equal("Stone Guard", LocalMasterManager.Instance.GetCard(101).name);
			}
		}

		/// <summary>A new run of the program: the engine saves the PlayerPrefs at exit, ends every object and reads them again.</summary>
		static LoginSubScene RestartToLogin(Client client, int firstLogin)
		{
			// Prefs are saved before Reset so that they survive the simulated exit. The quality
			// level is then forced to 3, so the stored level is visible only if the start applies
			// it again.
			PlayerPrefs.Save();
			StandIn.Reset();
			StandIn.ReloadPlayerPrefs();
			QualitySettings.SetQualityLevel(3);
			PlayerPrefs.SetInt(PPKey.FirstLogin, firstLogin);
			StandIn.LoadSceneNow(Scenes.Splash);
			Assert.True(client.RunUntil(() => Object.FindObjectOfType<LoginSubScene>() != null), "no login screen");
			return Object.FindObjectOfType<LoginSubScene>();
		}

		static bool AtMainMenu()
		{
			return SubSceneManager.Instance.currentSSType == SSType.MainMenu && !InputMask.enabled;
		}

		[Fact]
		public void ASecondStartAppliesTheStoredQualityWaitsForATapAndSignsInWithTheStoredId()
		{
			using (var client = new Client()) {
				// This Account answer fixes the id and the quality flag 0 that the second run must
				// reuse.
				client.Api("Account", "{\"id\": \"standin-user-1\", \"qualityFlag\": 0, \"userId\": 1}");
				client.StartToMainMenu();
				int before = client.Server.ApiCalls.Count;

				LoginSubScene login = RestartToLogin(client, 0);
				// The quality the server chose for the account (0 = low) was kept; ApplicationCore applies it at the start.
				Assert.Equal(0, QualitySettings.GetQualityLevel());
				Assert.Equal(30, Application.targetFrameRate);
				client.Run(3);
				// Three seconds without input send nothing, because the login waits for a tap.
				Assert.Equal(before, client.Server.ApiCalls.Count);
				login.OnClickStartButton();		// the first tap only skips the title fade
				client.Run(1);
				Assert.Equal(before, client.Server.ApiCalls.Count);
				login.OnClickStartButton();
				Assert.True(client.RunUntil(AtMainMenu));

				// The second run skips Account and signs in with the id stored from the first
				// run's answer.
				Assert.Equal(new[] { "Session", "Login", "GameStart" }, client.Server.ApiCalls.GetRange(before, 3).ToArray());
				Assert.Equal("standin-user-1", client.Server.Requests[before].Map["id"]);
			}
		}

		[Fact]
		public void TheHiddenServerPanelSendsTheLoginToTheChosenServer()
		{
			using (var client = new Client())
			using (var other = new StandInServer(client.Server.DataFolder)) {
				other.Start();
				client.StartToMainMenu();
				LoginSubScene login = RestartToLogin(client, 0);
				LoginDebugPanel panel = login.GetComponentInChildren<LoginDebugPanel>();
				UIPanel ui = panel.GetComponent<UIPanel>();
				client.Run(0.1f);
				// The port field starts at the first server's HTTP port.
				Assert.Equal(client.Server.HttpPort.ToString(), panel.inp_port.value);

				foreach (KeyCode key in new[] { KeyCode.D, KeyCode.B, KeyCode.D, KeyCode.D, KeyCode.B, KeyCode.G }) {
					// The panel stays hidden before each key of the sequence and appears only
					// after the last.
					Assert.Equal(0f, ui.alpha);
					StandIn.PressKey(key);
					client.Run(1f / 30f);
				}
				Assert.Equal(1f, ui.alpha);
				// A preset puts its server back in the fields.
				panel.inp_host.value = "custom.invalid";
				panel.OnClickLoadDevelop();
				Assert.Equal(StandInServer.Host + ":" + client.Server.HttpPort, panel.inp_host.value + ":" + panel.inp_port.value);
				panel.inp_port.value = other.HttpPort.ToString();
				// Confirm hides the panel and stores the chosen port in PlayerPrefs.
				panel.OnClickConfirm();
				Assert.Equal(0f, ui.alpha);
				Assert.Equal(other.HttpPort.ToString(), PlayerPrefs.GetString(PPKey.CustomPort));

				login.OnClickStartButton();
				login.OnClickStartButton();
				Assert.True(client.RunUntil(AtMainMenu));
				Assert.Equal(new[] { "Session", "Login", "GameStart" }, other.ApiCalls.GetRange(0, 3).ToArray());

				// The next start reads the stored server again.
				RestartToLogin(client, 1);
				Assert.True(client.RunUntil(AtMainMenu));
				// Six calls other than HeartBeat: three for each of the two starts on that server.
				Assert.Equal(6, other.ApiCalls.Count(a => a != "HeartBeat"));
			}
		}

		[Fact]
		public void TheLoadingScreenFetchesTheStartBundlesAndTheMasterTables()
		{
			using (var client = new Client()) {
				string files = Path.Combine(client.Server.DataFolder, "files");
				// Card 201's quoted name contains a comma, so the CSV parse must keep it as a
				// single field.
				File.AppendAllText(Path.Combine(files, "master", "m_card.csv"), "201,\"Ember, the Bold\",,,c201,0,2,1,0,1,3,3,2,0,0,0\n");
				Directory.CreateDirectory(Path.Combine(files, "ab", "Standalone", "Texture"));
				// List version 4 and shader version 7. Texture/a has load_type 1 and Texture/b
				// load_type 0, and only a is expected to be fetched at start.
				File.WriteAllText(Path.Combine(files, "ab", "Standalone", "AssetBundleList.xml"), "<contents><list_version>4</list_version><common_shader_version>7</common_shader_version>"
					+ "<asset_data><path>Texture/a</path><version>2</version><load_type>1</load_type></asset_data>"
					+ "<asset_data><path>Texture/b</path><version>1</version><load_type>0</load_type></asset_data></contents>");
				File.WriteAllText(Path.Combine(files, "ab", "Standalone", "Texture", "a.unity3d"), "bundle");
				// GameStart's answer is rewritten so that assetBundleUrl points at files/ab/.
				client.Api("GameStart", File.ReadAllText(Path.Combine(client.Server.DataFolder, "api", "GameStart.json")).Replace("\"assetBundleUrl\": \"{base}files/bundles\"", "\"assetBundleUrl\": \"{base}files/ab/\""));

				client.StartToMainMenu();

				Assert.Equal(4, AssetsBundleObj.Instance.listver);
				Assert.Equal(7, PlayerPrefs.GetInt(PPKey.CommonShaderVer));
				Assert.Equal(2, AssetsBundleObj.Instance.GetVersion("Texture/a"));
				Assert.Contains("ab/Standalone/Texture/a.unity3d", client.Server.FileRequests);
				Assert.DoesNotContain("ab/Standalone/Texture/b.unity3d", client.Server.FileRequests);
				Assert.Equal("Ember, the Bold", LocalMasterManager.Instance.GetCard(201).name);
				// The parsed table is also written to the local data path.
				Assert.Contains("Ember", File.ReadAllText(LocalMasterManager.LocalDataPath("m_card")));
			}
		}
	}
}
