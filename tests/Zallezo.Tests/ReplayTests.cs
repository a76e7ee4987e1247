/*
 * Drives the battle log and replay screens through a test client whose server answers API calls
 * with canned JSON and serves files from a data folder. Each test registers responses with
 * SocialTests.Api and walks the client to a screen. It then checks what the screen shows and what
 * requests were sent. The replay tests share battle b42: WriteReplay lists it and writes its log
 * file, and ReplayRow opens the replay list and returns that battle's row. Clicking the row sends
 * BattleEnd and leads to the file being fetched and played.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Zallezo.Tests
{
	/// <summary>The battle log and the replay list and its file, from the main menu's Collection button.</summary>
	public class ReplayTests
	{
		[Fact]
		public void TheBattleLogShowsMyRecordAndItsFactionAndChampionRows()
		{
			using (var client = new Client()) {
				// These counts give the numbers checked below. 2 wins and 1 loss make 3 games and
				// 2/3 = 66.7%. The champion's 1 win and 3 losses make 4 games and 1/4 = 25%.
				SocialTests.Api(client, "BattleLogInfo", "{'userInfo':{'userId':1,'userName':'Player','rating':1510,'winCount':2,'loseCount':1},"
					+ "'factionInfoList':[{'faction':1,'win_count':2,'lose_count':1},{'faction':2,'win_count':0,'lose_count':0}],"
					+ "'championInfoList':[{'championMid':10001,'win_count':1,'lose_count':3}]}");
				client.StartToMainMenu();
				BattleLogSubScene log = Open<BattleLogSubScene>(client, () => Object.FindObjectOfType<MainMenuSubScene>().onClickGoCollection());
				// With no action to run, Sent reads the request that opening the screen already
				// made, and that request must carry user id 1.
				Assert.Equal(1, SocialTests.Int(SocialTests.Sent(client, "BattleLogInfo", null), "userId"));
				// Waits on the percentage label, which fills in after the response, before the
				// other labels are read.
				Assert.True(client.RunUntil(() => log.WinsGame.text == "(66.7%)"));
				Assert.Equal(new[] { "Player", "1510", "3", "2", "1" }, new[] { log.Name.text, log.rating.text, log.Gamenum.text, log.Wins.text, log.Loses.text });
				Assert.Equal(new[] { "LAWFUL 3 (66.7%)", "CHAOTIC 0 (0%)" }, Rows(log));

				// Switches the grid from faction rows to champion rows, whose text comes from
				// championInfoList.
				log.battlelogManager.OnClickAspiroi();
				Assert.Equal(new[] { "Order Champion 4 (25%)" }, Rows(log));
			}
		}

		[Fact]
		public void AReplayPickedFromTheListAsksForItsResultAndPlaysItsFileBackWithoutTheChoiceNotices()
		{
			using (var client = new Client()) {
				SocialTests.Api(client, "BattleEnd", "{'winFlag':1}");
				// The first line is the general header with each player's card list. The other
				// lines are notices, one JSON object per line, ended by CRLF.
				ReplayElement row = ReplayRow(client, "{'players':[{'side':1,'championMid':10001,'cardList':[101,102]}]}\r\n"
					+ "{'header':1,'side':1,'activeSide':1,'turnTime':60,'players':[{'lp':20,'championMid':10001,'dcid':1,'name':'Player'},{'lp':20,'championMid':10001,'dcid':2,'name':'Ann'}]}\r\n"
					+ "{'header':21,'turn':1}\r\n{'header':32,'turn':1}\r\n{'header':12,'status':1}\r\n");
				Assert.Equal("vs Ann", row.vsNameLabel.text);
				AspiroiFrameController frame = row.myAspiroi.frame;
				// Champion 10001 is expected to tint both frame sprites with the lawful colour.
				Assert.Equal(new[] { frame.colorSet.lawful, frame.colorSet.lawful }, frame.frameSprite.Select(s => s.color));

				// Clicking the row must send BattleEnd for battle b42.
				Assert.Equal("b42", SocialTests.Sent(client, "BattleEnd", () => row.OnClickReplay()).Map["battleId"]);
				Assert.True(client.RunUntil(() => SubSceneManager.Instance.nextSSType == SSType.BattleStage), "the replay did not start");
				BattleInfo battle = ApplicationModel.Instance.battleInfo;
				Assert.True(battle.isReplay);
				Assert.Equal(new[] { 101, 102 }, battle.replayGeneral.players[0].cardList);
				// Notices 1, 21 and 12 are kept in file order, and the header-32 notice is
				// expected to be left out of the list.
				Assert.Equal(new[] { 1, 21, 12 }, battle.replayData.noticelist.Select(n => n.header));
				Assert.Contains("replay/b42.log", client.Server.FileRequests);
				// The replay has to reach its finish dialog, so the whole notice list must play
				// through without stopping.
				Assert.True(client.RunUntil(() => Object.FindObjectOfType<DialogBattleFinish>() != null), "the replay did not play to its end");
				Assert.True(SubSceneManager.Instance.main.widgets.battleStage.isFinish);
				// The side the replay is watched from is the Init notice's, not the first other notice's.
				Assert.Equal(1, battle.replayYourSide);
			}
		}

		[Fact]
		public void AFailedResultRequestIsReportedAndABrokenOrMissingReplayFileStartsNoReplay()
		{
			using (var client = new Client()) {
				// This BattleEnd answer is expected to be handled as a failure: it is reported, no
				// replay starts and a Data Not Found dialog is shown.
				SocialTests.Api(client, "BattleEnd", "{'result':1}");
				// The second line of the file is cut off mid-object, so it cannot be parsed.
				ReplayElement row = ReplayRow(client, "{'players':[]}\n{'header':21,\n");
				SocialTests.Sent(client, "BattleEnd", () => row.OnClickReplay());
				Assert.True(client.RunUntil(() => ErrorReported(client, "ERROR ---")), "the failed BattleEnd was not reported");
				// Runs the client on a little further, so that a scene change started late would
				// show up in the checks below.
				client.Run(2);
				Assert.Equal(SSType.BattleReplay, SubSceneManager.Instance.nextSSType);
				Assert.False(ApplicationModel.Instance.battleInfo.isReplay);
				Assert.Equal("Data Not Found", Object.FindObjectOfType<DialogBelt>().dialogData.textData["Message"]);
			}
			using (var client = new Client()) {
				SocialTests.Api(client, "BattleEnd", "{'winFlag':1}");
				// The file is written empty and then deleted, so fetching it finds nothing.
				ReplayElement row = ReplayRow(client, "");
				File.Delete(Path.Combine(client.Server.DataFolder, "files", "replay", "b42.log"));
				SocialTests.Sent(client, "BattleEnd", () => row.OnClickReplay());
				// A replay file that is not found is told, and the screen is not left blocked.
				Assert.True(client.RunUntil(() => Object.FindObjectOfType<DialogBelt>() != null && !InputMask.enabled, 5), "a missing replay file left the screen blocked");
			}
		}

		[Fact]
		public void TheReplaySceneTakesTheFilesFirstLineAsItsHeaderAndNotAsANotice()
		{
			using (var client = new Client()) {
				// The file starts with an empty line. The card list 101,102 expected below shows
				// that the first non-empty line is still read as the header, and the header-32
				// notice is again expected to be left out.
				WriteReplay(client, "\n{'players':[{'side':1,'championMid':10001,'cardList':[101,102]}]}\n{'header':1,'side':1}\n{'header':32,'turn':1}\n{'header':12,'status':1}\n");
				StandIn.LoadSceneNow("Replay");
				Assert.True(client.RunUntil(() => Object.FindObjectOfType<ReplayListElement>() != null));
				Object.FindObjectOfType<ReplayListElement>().OnClick();
				// Picks the listed replay and starts it from the Replay scene loaded above, not
				// from the main menu's list.
				Object.FindObjectOfType<ReplaySceneWorker>().onClickGoBattle();
				BattleInfo battle = ApplicationModel.Instance.battleInfo;
				Assert.True(client.RunUntil(() => battle.isReplay), "the replay did not start");
				Assert.Equal(new[] { 101, 102 }, battle.replayGeneral.players[0].cardList);
				Assert.Equal(new[] { 1, 12 }, battle.replayData.noticelist.Select(n => n.header));
			}
		}

		/// <summary>Writes the replay file of battle b42, the one replay of the replay list.</summary>
		static void WriteReplay(Client client, string file)
		{
			// The list's replayURL ends in files/replay/b42.log, the same path the file is written
			// to below under the server's data folder.
			SocialTests.Api(client, "ReplayList", "{'replayInfoList':[{'battleId':'b42','replayURL':'{base}files/replay/b42.log','championMid':10001,"
				+ "'enemyName':'Ann','enemyChampionMid':10001,'battleTime':1765670400}]}");
			Directory.CreateDirectory(Path.Combine(client.Server.DataFolder, "files", "replay"));
			// Quotes are swapped so the single-quoted test text becomes JSON with double quotes.
			File.WriteAllText(Path.Combine(client.Server.DataFolder, "files", "replay", "b42.log"), file.Replace('\'', '"'));
		}

		/// <summary>Writes the replay file of battle b42, opens the replay list (whose one replay is that battle) and gives its row.</summary>
		static ReplayElement ReplayRow(Client client, string file)
		{
			WriteReplay(client, file);
			client.StartToMainMenu();
			BattleReplaySubScene replays = Open<BattleReplaySubScene>(client, () => SubSceneManager.Instance.ChangeSubScene(SSType.BattleReplay));
			// Opening the list must request it with allFlag 0.
			Assert.Equal(0, SocialTests.Int(SocialTests.Sent(client, "ReplayList", null), "allFlag"));
			// Rows appear only after the list response, so the row is waited for before it is
			// returned.
			Assert.True(client.RunUntil(() => replays.GetComponentInChildren<ReplayElement>() != null));
			return replays.GetComponentInChildren<ReplayElement>();
		}

		static bool ErrorReported(Client client, string text)
		{
			// Reports are searched under the list's lock and URL-decoded first, so text that was
			// escaped in a report still matches.
			lock (client.Server.ErrorReports) return client.Server.ErrorReports.Any(r => System.Uri.UnescapeDataString(r).Contains(text));
		}

		static string[] Rows(BattleLogSubScene log)
		{
			// Each grid row becomes "name games percent", the form the battle log test compares
			// against.
			return log.battlelogManager.gridLog.GetComponentsInChildren<LogBase>().Select(r => r.Name.text + " " + r.gameCount.text + " " + r.winningPercentage.text).ToArray();
		}

		/// <summary>Does what opens a sub-scene and runs until it is shown.</summary>
		internal static T Open<T>(Client client, System.Action open) where T : SubScene
		{
			open();
			// Also waits for the input mask to turn off, so the screen is ready for clicks when it
			// is returned.
			Assert.True(client.RunUntil(() => Object.FindObjectOfType<T>() != null && !InputMask.enabled), typeof(T).Name + " was not shown");
			return Object.FindObjectOfType<T>();
		}
	}
}
