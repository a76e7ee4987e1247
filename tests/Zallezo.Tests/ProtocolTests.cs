/*
 * Checks how the client reacts to the server's HTTP answers. These cover heartbeat payloads that
 * update items, champions and cleared quests, and result codes that show belt dialogs or force a
 * new login. They also cover a redirect to a second server, requests that are sent one at a time
 * with a timeout, and error reports sent to the server. Each test queues the answer with
 * client.Api before the request that reads it goes out, then runs the Client's clock until the
 * expected dialog or call appears. SystemSetting values are static: the exam test resets
 * isProduction in finally, and the timeout test sets port back after its first send.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using GameServer;
using UnityEngine;
using Xunit;

namespace Zallezo.Tests
{
	public class ProtocolTests
	{
		/// <summary>
		/// True once the main menu is current and the input mask is off, so the menu is ready for
		/// clicks.
		/// </summary>
		static bool AtMainMenu()
		{
			return SubSceneManager.Instance.currentSSType == SSType.MainMenu && !InputMask.enabled;
		}

		/// <summary>The message of the belt dialog in front, after the heartbeat got the answer json.</summary>
		static DialogBelt HeartBeatAnswered(Client client, string json)
		{
			// One second of running first lets the startup calls settle; the answer is then queued
			// and a heartbeat is sent at once so that it reads this answer.
			client.Run(1);
			client.Api("HeartBeat", json);
			ApplicationCore.SendHeartBeat();
			Assert.True(client.RunUntil(() => Object.FindObjectOfType<DialogBelt>() != null), "no dialog for " + json);
			return Object.FindObjectOfType<DialogBelt>();
		}

		/// <summary>
		/// Binding port 0 makes the OS pick an unused loopback port; the listener is stopped at
		/// once, so a later request to that port finds nothing listening.
		/// </summary>
		static int FreePort()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		[Fact]
		public void TheMenuHeartBeatRefreshesItemsAndChampionsAndShowsTheClearedQuests()
		{
			using (var client = new Client()) {
				// Quest 7 is appended to the quest master so that the cleared quest in the
				// heartbeat has a name to show; the answer is queued before StartToMainMenu so the
				// menu's heartbeat gets it.
				File.AppendAllText(Path.Combine(client.Server.DataFolder, "files", "master", "m_quest.csv"), "7,1,Win 3 battles,Any mode\n");
				client.Api("HeartBeat", "{\"itemInfoList\": [{\"type\": 2, \"id\": 5, \"num\": 9}],"
					+ " \"clearQuestList\": [{\"questId\": 7, \"nowCount\": 3, \"clearCount\": 3}],"
					+ " \"championInfoList\": [{\"championMid\": 10001, \"enable_flag\": 1}, {\"championMid\": 10002, \"enable_flag\": 1}]}");
				client.StartToMainMenu();
				Assert.True(client.RunUntil(() => Object.FindObjectOfType<DialogQuestClear>() != null));

				ItemInfo item = ApplicationModel.Instance.itemInfoList.Single();
				Assert.Equal(9, item.num);
				Assert.Equal(new[] { 10001, 10002 }, ApplicationModel.Instance.championInfoList.Select(c => c.championMid).ToArray());
				DialogQuestClear dialog = Object.FindObjectOfType<DialogQuestClear>();
				Assert.Equal("Win 3 battles", dialog.questNameLabel.text);
				Assert.Equal("3/3", dialog.countLabel.text);
				dialog.okButton.SendMessage("OnClick");
				client.Run(1);
				// Unity's overloaded == treats a destroyed object as null, so this is true once OK
				// has closed the dialog.
				Assert.True(dialog == null);
			}
		}

		[Fact]
		public void ABannedUserIsSentBackToTheLoginAndSignsInAgainWithTheStoredId()
		{
			using (var client = new Client()) {
				client.StartToMainMenu();
				DialogBelt belt = HeartBeatAnswered(client, "{\"result\": 8}");
				Assert.Equal("This User is Not Available", belt.dialogData.textData["Message"]);
				// before marks where the calls made by the new login start in ApiCalls.
				int before = client.Server.ApiCalls.Count;

				// The belt's centre button logs the user out; the client must then run Session,
				// Login and GameStart again to get back to the menu.
				belt.transform.Find("ButtonCenter").SendMessage("OnClick");
				client.Run(0.1f);
				Assert.False(ApplicationModel.Instance.isLoggedIn);
				Assert.True(client.RunUntil(AtMainMenu));
				Assert.Equal(new[] { "Session", "Login", "GameStart" }, client.Server.ApiCalls.GetRange(before, 3).ToArray());
				// The session request goes out without the user-id and session-id of the old session; the next carry the new ones.
				StandInServer.Call session = client.Server.Requests[before], login = client.Server.Requests[before + 1];
				// The request just before the new session is the heartbeat, which still carried
				// user id "1".
				Assert.Equal("1", client.Server.Requests[before - 1].UserId);
				Assert.Null(session.UserId);
				Assert.Null(session.SessionId);
				Assert.Equal("1", login.UserId);
				Assert.Equal(client.Server.SessionId, login.SessionId);
			}
		}

		[Fact]
		public void TheResultCodesShowTheirMessages()
		{
			using (var client = new Client()) {
				client.StartToMainMenu();
				// Each pair is a heartbeat answer and the start of the message it must show;
				// StartsWith lets the message carry more text after that.
				var expected = new[] {
					new[] { "{\"result\": 2}", "The Empire of Bones plans to conduct server maintenance" },
					new[] { "{\"result\": 5}", "Communication Error\n[888888](code: 5)[-]" },
					new[] { "{\"result\": 99, \"status\": 22}", "Lack of Item" },
					new[] { "{\"result\": 3}", MSG_Http.VersionLack },
				};
				// After the loop, belt holds the dialog for the last pair, result 3, whose button
				// is run below.
				DialogBelt belt = null;
				foreach (string[] pair in expected) {
					belt = HeartBeatAnswered(client, pair[0]);
					Assert.StartsWith(pair[1], belt.dialogData.textData["Message"]);
					// The belt is destroyed at once so that the next HeartBeatAnswered finds the
					// new dialog and not this one.
					Object.DestroyImmediate(belt.gameObject);
				}
				// The version-lack button opens the store and logs out.
				belt.dialogData.eventData["ButtonCenter"].Execute();
				Assert.False(ApplicationModel.Instance.isLoggedIn);
			}
		}

		[Fact]
		public void AVersionUnderReviewTurnsTheClientToTheExamServer()
		{
			using (var client = new Client())
			using (var exam = new StandInServer(client.Server.DataFolder)) {
				exam.Start();
				client.StartToMainMenu();
				// The test waits for a menu heartbeat to have gone out before it queues the
				// result-4 answer.
				Assert.True(client.RunUntil(() => client.Server.ApiCalls.Contains("HeartBeat")));
				try {
					client.Api("HeartBeat", "{\"result\": 4, \"examServerHost\": \"{host}\", \"examServerPort\": " + exam.HttpPort + "}");
					ApplicationCore.SendHeartBeat();
					Assert.True(client.RunUntil(() => exam.ApiCalls.Count >= 3 && AtMainMenu()));
					Assert.Equal(new[] { "Session", "Login", "GameStart" }, exam.ApiCalls.GetRange(0, 3).ToArray());
					Assert.False(SystemSetting.isProduction);
				} finally {
					// isProduction is static and outlives this Client, so it is set back even when
					// an assertion fails.
					SystemSetting.isProduction = true;
				}
			}
		}

		[Fact]
		public void RequestsGoOneAtATimeAndAHungRequestTimesOut()
		{
			using (var client = new Client()) {
				client.StartToMainMenu();
				client.Run(1);
				// This listener accepts connections but never answers, so a request sent to it
				// hangs.
				var hung = new TcpListener(IPAddress.Loopback, 0);
				hung.Start();
				try {
					int before = client.Server.ApiCalls.Count;
					// The port is switched for the first send only; the second heartbeat targets
					// the real server but has to wait behind the hung one.
					SystemSetting.port = ((IPEndPoint)hung.LocalEndpoint).Port;
					ApplicationCore.SendHeartBeat();
					SystemSetting.port = client.Server.HttpPort;
					ApplicationCore.SendHeartBeat();

					// After 50 s the server still has no new call, which shows that requests go
					// one at a time. Within 15 more seconds the hung request times out with code
					// 1005, and within 5 after that the queued request reaches the server.
					client.Run(50);
					Assert.Equal(before, client.Server.ApiCalls.Count);
					Assert.True(client.RunUntil(() => Object.FindObjectOfType<DialogBelt>() != null, 15));
					Assert.Equal("Communication Error\n[888888](code: 1005)[-]", Object.FindObjectOfType<DialogBelt>().dialogData.textData["Message"]);
					Assert.True(client.RunUntil(() => client.Server.ApiCalls.Count > before, 5));
				} finally {
					hung.Stop();
				}
			}
		}

		[Fact]
		public void NetworkErrorsAndErrorLogsAreReportedToTheManageServer()
		{
			using (var client = new Client()) {
				client.StartToMainMenu();
				client.Run(3);
				// Requests are pointed at a port with nothing listening, so the heartbeat fails
				// with code 1002; the port is not set back afterwards.
				SystemSetting.port = FreePort();
				DialogBelt belt = HeartBeatAnswered(client, "{}");
				Assert.Equal("Communication Error\n[888888](code: 1002)[-]", belt.dialogData.textData["Message"]);
				// A warning, an error naming a shader and a plain error are logged; of the three,
				// only the plain error may appear in the reports.
				Debug.LogWarning("a warning");
				Debug.LogError("a shader failed");
				Debug.LogError("boom");
				client.Run(5);

				string[] reports;
				// Reports arrive URL-encoded and are decoded under the lock before the text is
				// compared.
				lock (client.Server.ErrorReports) {
					reports = client.Server.ErrorReports.Select(r => WebUtility.UrlDecode(r)).ToArray();
				}
				Assert.Contains("acc=standin-user-1&error={\"scene_name\":\"MainMenu\",\"message\":\"Network Error\"}", reports);
				Assert.Contains(reports, r => r.Contains("\"message\":\"[ERROR]:boom"));
				Assert.DoesNotContain(reports, r => r.Contains("warning") || r.Contains("shader"));
			}
		}
	}
}
