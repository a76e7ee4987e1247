using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

namespace Zallezo.Tests
{
	/// <summary>The play menu and the matching socket.</summary>
	public class MatchingTests
	{
		const string Matched = "[{\"id\": 30000, \"body\": {\"battle_id\": \"20261214010000_1_20\", \"connect_ip\": \"{host}\", \"connect_port\": \"{tcpPort}\", \"tutorialStage\": 2}}]";

		[Fact]
		public void RankedMatchSearchesWithTheChosenDeckAndOpensTheBattleTheNoticeNames()
		{
			using (var client = new Client()) {
				client.StartToMainMenu();
				Go<PlayMenuSubScene>(client, SSType.PlayMenu).onClickGoNormalMatch();
				NormalMatchSubScene match = Current<NormalMatchSubScene>(client, SSType.NormalMatch);
				Assert.Equal(new[] { "1500", ClientTextDefs.VisitNormalMatch }, new[] { match.Rating.text, Belt() });
				Socket(client, 1000, Matched);
				ApplicationModel.Instance.consumptionStamina = 1;	// the cost a paid mode sets; the ranked screen sets none
				match.OnClickStart();
				Assert.True(client.RunUntil(() => SubSceneManager.Instance.nextSSType == SSType.BattleStage, 5));

				StandInServer.Call sent = Packets(client).First();
				Assert.Equal("1000", sent.Name);
				Assert.Equal("{\"user_id\":1,\"matchingCond\":1}", sent.Json);
				BattleInfo b = ApplicationModel.Instance.battleInfo;
				Assert.Equal(new object[] { "20261214010000_1_20", "127.0.0.1", client.Server.TcpPort, BattleType.NormalMatch, 1, 2 },
					new object[] { b.battle_id, b.ip, b.port, b.battle_type, b.deckNo, b.tutorialStage });
				// The paid cost is reset to 0 once the match is made.
				Assert.Equal(new[] { 4, 1800, 0 }, new[] { ApplicationModel.Instance.userInfo.stamina, ApplicationModel.Instance.userInfo.staminaRecoverTime, ApplicationModel.Instance.consumptionStamina });
			}
		}

		[Fact]
		public void CancellingARankedSearchSendsTheCancelClosesTheSocketAndSearchesNoMore()
		{
			using (var client = new Client()) {
				client.StartToMainMenu();
				NormalMatchSubScene match = Go<NormalMatchSubScene>(client, SSType.NormalMatch);
				// An empty reply leaves the search open, so there is a search left to cancel.
				Socket(client, 1000, "[]");
				Socket(client, 1010, "[{\"id\": 11010, \"body\": {\"result\": 0}}]");
				match.OnClickStart();
				// The cancel must follow the search packet, or the order checked below would not
				// hold.
				Assert.True(client.RunUntil(() => Packets(client).Length == 1, 2));
				match.OnClickCancel();
				// There is nothing to wait for, so the client runs for a fixed time and any
				// repeated search would show up in the packets.
				client.Run(8);
				Assert.Equal(new[] { "1000{\"user_id\":1,\"matchingCond\":1}", "1010{\"user_id\":1}" }, Packets(client).Select(p => p.Name + p.Json).ToArray());
				Assert.False(SocketManager.Instance.connected);
				Assert.Equal(SSType.NormalMatch, SubSceneManager.Instance.currentSSType);
			}
		}

		[Fact]
		public void PracticePicksTheDeckThenAnNpcFromTheListAndMatchesAgainstIt()
		{
			using (var client = new Client()) {
				// Both NPCs share a champion, so picking the second row proves the sent npc_id
				// comes from the clicked row.
				client.Api("PracticeList", "{\"practiceInfoList\": [{\"npcId\": 5, \"championMid\": 10001}, {\"npcId\": 9, \"championMid\": 10001}]}");
				client.StartToMainMenu();
				Go<PlayMenuSubScene>(client, SSType.PlayMenu).onClickGoPractice();
				Current<PracticeBattleSubScene>(client, SSType.PracticeBattle).OnClickChoose();
				PracticeChooseSubScene choose = Current<PracticeChooseSubScene>(client, SSType.PracticeChoose);
				Assert.True(client.RunUntil(() => choose.GetComponentsInChildren<NPCListItem>().Length == 2));
				NPCListItem npc = choose.GetComponentsInChildren<NPCListItem>()[1];
				Assert.Equal("(" + GameWord.CardType(5, UpperType.None) + ": Order Champion)", npc.aspiroiLabel.text);
				Assert.Equal("Lawful", npc.factionLabel.text);
				npc.ClickButton();
				Socket(client, 1006, Matched);
				choose.OnPlayClick();
				Assert.True(client.RunUntil(() => SubSceneManager.Instance.nextSSType == SSType.BattleStage, 5));

				Assert.Equal("1006{\"user_id\":1,\"npc_id\":9}", Packets(client).Select(p => p.Name + p.Json).Single());
				BattleInfo b = ApplicationModel.Instance.battleInfo;
				Assert.Equal(new object[] { "20261214010000_1_20", BattleType.Practice, 1 }, new object[] { b.battle_id, b.battle_type, b.deckNo });
			}
		}

		[Fact]
		public void DuelSearchesNothingWithoutALocationAndWithOneConfirmsTheFoundEnemy()
		{
			using (var client = new Client()) {
				client.StartToMainMenu();
				Go<PlayMenuSubScene>(client, SSType.PlayMenu).onClickGoDuel();
				DuelSubScene duel = Current<DuelSubScene>(client, SSType.Duel);
				duel.OnClickStart();
				// Without a location, starting a duel must send nothing.
				client.Run(1);
				Assert.Empty(Packets(client));

				Socket(client, 1002, "[{\"id\": 30002, \"body\": {\"enemy_user_id\": 20, \"name\": \"Ann\", \"rating\": 1600}}]");
				Socket(client, 1003, Matched);
				// These coordinates must reach the 1002 packet unchanged.
				StandIn.SetLocation(35.5f, 139.75f);
				duel.OnClickStart();
				Assert.True(client.RunUntil(() => UnityEngine.Object.FindObjectOfType<DialogFoundEnermy>() != null, 5));
				DialogFoundEnermy found = UnityEngine.Object.FindObjectOfType<DialogFoundEnermy>();
				Assert.Equal(new[] { "20", "Ann" }, new[] { found.userIdLabel.text, found.userNameLabel.text });
				SocialTests.Press<DialogFoundEnermy>("acceptButton");
				Assert.True(client.RunUntil(() => SubSceneManager.Instance.nextSSType == SSType.BattleStage, 5));

				Assert.Equal(new[] { "1002{\"user_id\":1,\"locationInfo\":{\"latitude\":35.5,\"longitude\":139.75}}", "1003{\"user_id\":1,\"enemy_user_id\":20,\"battle_flag\":1}" },
					Packets(client).Select(p => p.Name + p.Json).ToArray());
				BattleInfo b = ApplicationModel.Instance.battleInfo;
				Assert.Equal(new object[] { "20261214010000_1_20", BattleType.GPSMatch, 1, false }, new object[] { b.battle_id, b.battle_type, b.deckNo, b.isDummy });
			}
		}

		[Fact]
		public void AFriendsDetailInvitesHerAndCancelsAndTheMainMenuRefusesAndAcceptsAnInvite()
		{
			using (var client = new Client()) {
				SocialTests.Api(client, "FriendsListCall", "{'friendListInfoList':[{'uid':20,'name':'Ann','title_id':1}],'pagenum':1,'pagemax':1}");
				SocialTests.Api(client, "GetUserInfo", "{'userInfo':{'userId':20,'userName':'Ann'}}");
				FriendSubScene friends = SocialTests.OpenFriendScreen(client);
				SocialTests.Sent(client, "GetUserInfo", () => friends.friendWD.GetComponentInChildren<FriendElement>().SendMessage("OnClick"));
				// An empty body is enough for the cancel to close the socket.
				Socket(client, 1010, "[{\"id\": 11010, \"body\": {}}]");
				friends.userDetaiWD.GetComponent<UserDetailWindow>().OnInviteBattle();
				Assert.True(client.RunUntil(() => Packets(client).Length == 1, 5));
				// The waiting dialog's Cancel sends the cancel, whose answer closes the socket.
				SocialTests.Press<DialogWaitingWithButton>("Cancel");
				Assert.True(client.RunUntil(() => Packets(client).Length == 2 && !SocketManager.Instance.connected, 5));

				friends.onClickGoMenu();
				MainMenuSubScene menu = Current<MainMenuSubScene>(client, SSType.MainMenu);
				// Refusing sends 1005 with battle_flag 0, and accepting sends 1005 with
				// battle_flag 1.
				menu.OnCancelInviteBattle();
				Assert.True(client.RunUntil(() => Packets(client).Length == 3, 5));
				Socket(client, 1005, Matched);
				menu.OnAcceptInviteBattle();
				Assert.True(client.RunUntil(() => SubSceneManager.Instance.nextSSType == SSType.BattleStage, 5));

				Assert.Equal(new[] { "1004{\"user_id\":1,\"target_user_id\":20}", "1010{\"user_id\":1}" }, Packets(client).Take(2).Select(p => p.Name + p.Json).ToArray());
				Assert.Equal(new[] { "1005 0", "1005 1" }, Packets(client).Skip(2).Take(2).Select(p => p.Name + " " + p.Map["battle_flag"]).ToArray());
				Assert.Equal("20261214010000_1_20", ApplicationModel.Instance.battleInfo.battle_id);
			}
		}

		[Fact]
		public void ASpectatorPicksARunningBattleFromTheTournamentsListAndWatchesIt()
		{
			using (var client = new Client()) {
				client.Api("TournamentInfo", Tournament);
				client.Api("BattleListCall", "{\"battleInfoList\": [{\"battleId\": \"20261214010000_20_21\", \"battlePlayerInfoList\": [{\"uid\": 20, \"name\": \"Ann\", \"rating\": 1600}, {\"uid\": 21, \"name\": \"Bob\", \"rating\": 1400}]}],"
					+ " \"pagenum\": 1, \"pagemax\": 1, \"spectatorHost\": \"{host}\", \"spectatorPort\": \"{tcpPort}\"}");
				client.StartToMainMenu();
				Go<PlayMenuSubScene>(client, SSType.PlayMenu).LoadTournament();
				Current<TournamentSubScene>(client, SSType.Tournament).OnClickMatchList();
				Assert.True(client.RunUntil(() => UnityEngine.Object.FindObjectOfType<MatchElement>() != null, 5));
				MatchElement row = UnityEngine.Object.FindObjectOfType<MatchElement>();
				Assert.Equal(new[] { "Ann", "Rank: 1600", "Bob", "Uid: 21" }, new[] { row.name1.text, row.rank1.text, row.name2.text, row.uid2.text });
				row.SendMessage("OnClick");
				// Resuming (2014) and joining as a spectator (3000) are the first two packets.
				// Only the join's body is compared.
				Assert.True(client.RunUntil(() => Packets(client).Length >= 2, 10));

				BattleInfo b = ApplicationModel.Instance.battleInfo;
				Assert.Equal(new object[] { "20261214010000_20_21", "127.0.0.1", client.Server.TcpPort, true }, new object[] { b.battle_id, b.ip, b.port, b.isSpectator });
				Assert.Equal(new[] { "2014", "3000{\"battle_id\":\"20261214010000_20_21\",\"side\":1}" }, Packets(client).Take(2).Select(p => p.Name == "3000" ? p.Name + p.Json : p.Name).ToArray());
			}
		}

		const string Tournament = "{\"tournamentId\": 101, \"information\": \"Spring Cup\", \"term\": 3, \"entryFlag\": 1, \"joinType\": 0, \"worldHost\": \"{host}\", \"worldPort\": \"{tcpPort}\"}";

		[Fact]
		public void ATournamentIsJoinedThenMatchedOnItsWorldServerAndAMissedMatchIsClosed()
		{
			using (var client = new Client()) {
				client.Api("TournamentInfo", Tournament);
				client.StartToMainMenu();
				Go<PlayMenuSubScene>(client, SSType.PlayMenu).LoadTournament();
				TournamentSubScene tournament = Current<TournamentSubScene>(client, SSType.Tournament);
				Assert.Equal("Spring Cup", tournament.tmView.infoLabel.text);
				Assert.True(tournament.tmView.joinBtn.gameObject.activeSelf);
				tournament.onClickJoinTournament();
				Assert.True(client.RunUntil(() => Belt() == "Join Success", 5));
				Assert.Equal(new[] { 101, 1 }, Ints(client, "TournamentJoin", "tournamentId", "joinType"));
				SocialTests.Press<DialogBelt>("ButtonCenter");
				Assert.Equal(new object[] { 1, "Join Already", false }, new object[] { ApplicationModel.Instance.tournament.joinType, tournament.tmView.joinBtn.GetComponentInChildren<UILabel>().text, tournament.tmView.joinBtn.isEnabled });

				tournament.onClickGoBattle();
				TournamentMatchSubScene match = Current<TournamentMatchSubScene>(client, SSType.TournamentMatch);
				Socket(client, 1001, "[{\"id\": 30001, \"body\": {\"battle_id\": \"b3\"}}]");
				match.OnClickStart();
				// A found battle that carries only its id is closed with BattleEnd before the
				// cancel is pressed.
				Assert.True(client.RunUntil(() => client.Server.ApiCalls.Contains("BattleEnd"), 5));
				match.OnClickCancel();
				Assert.True(client.RunUntil(() => Packets(client).Length == 2, 5));
				Assert.Equal(new[] { "1001{\"user_id\":1,\"tournament_id\":101}", "1010{\"user_id\":1,\"tournament_id\":101}" }, Packets(client).Select(p => p.Name + p.Json).ToArray());
				// Locked like every other read of the server's request list.
				lock (client.Server.Requests) Assert.Equal("b3", client.Server.Requests.Last(r => r.Name == "BattleEnd").Map["battleId"]);
			}
		}

		[Fact]
		public void TheTutorialListOpensClearedStagesAndTheNextAndStartsTheChosenStage()
		{
			using (var client = new Client()) {
				// Only the first stage is cleared, so the cleared stage and the one after it open,
				// and the third stays locked.
				client.Api("GambitList", "{\"gambitInfoList\": [" + Stage(1, 1) + ", " + Stage(2, 0) + ", " + Stage(3, 0) + "]}");
				client.StartToMainMenu();
				Go<PlayMenuSubScene>(client, SSType.PlayMenu).onClickGoTutorial();
				TutorialSubScene tutorial = Current<TutorialSubScene>(client, SSType.Tutorial);
				Assert.True(client.RunUntil(() => tutorial.factory.GetComponentsInChildren<TutorialParam>().Length == 3, 5));
				Assert.Equal(new[] { 1, 1 }, Ints(client, "GambitList", "userId", "mode"));
				TutorialParam[] stages = tutorial.factory.GetComponentsInChildren<TutorialParam>();
				Assert.Equal(new[] { true, true, false }, stages.Select(t => t.isRelease).ToArray());
				Assert.Equal(new[] { "CLEARED", "", "" }, stages.Select(t => t.CrealLabel.text).ToArray());
				// A locked stage keeps the selection at -1.
				stages[2].OnClickMatching();
				Assert.Equal(-1, tutorial.currentStageNumber);
				stages[1].OnClickMatching();
				Assert.Equal("tip 2", tutorial.commentLabel.text);
				Socket(client, 1007, Matched);
				tutorial.OnClickTutorialButton();
				Assert.True(client.RunUntil(() => SubSceneManager.Instance.nextSSType == SSType.BattleStage, 5));

				Assert.Equal("1007{\"user_id\":1,\"tutorialStage\":2,\"mode\":1}", Packets(client)[0].Name + Packets(client)[0].Json);
				BattleInfo b = ApplicationModel.Instance.battleInfo;
				Assert.Equal(new object[] { 99, "Stage 2", 1, 2 }, new object[] { b.mode, b.stageName, b.tutorialFlag, b.tutorialStage });
			}
		}

		[Fact]
		public void InTheBattleTutorialThreeClearedStagesSkipItOnceAndTheFullMenusFollow()
		{
			using (var client = new Client()) {
				client.Api("GambitList", "{\"gambitInfoList\": [" + Stage(1, 1) + ", " + Stage(2, 1) + ", " + Stage(3, 1) + "]}");
				client.Api("SkipTutorial", "{\"tutorialField\": 1}");
				// The game starts inside the battle tutorial.
				MenuTests.GameStart(client, "\"tutorialField\": 3", "\"tutorialField\": 0");
				client.StartToMainMenu();
				PlayMenuSubScene menu = Go<PlayMenuSubScene>(client, SSType.PlayMenu);
				// Inside the battle tutorial only the tutorial entry is offered.
				Assert.Equal(new[] { false, false, false, false, true }, new[] { menu.NormalB.enabled, menu.DuelB.enabled, menu.TornamentB.enabled, menu.PracticeB.enabled, menu.TutorialB.gameObject.activeSelf });
				menu.onClickGoTutorial();
				MainMenuSubScene main = Current<MainMenuSubScene>(client, SSType.MainMenu);
				Assert.Equal(new[] { 1 }, Ints(client, "SkipTutorial", "tutorialType"));
				Assert.True(client.RunUntil(() => client.Server.ApiCalls.Contains("HeartBeat"), 5));
				Assert.True(main.buttonTopBarPanel.gameObject.activeSelf && !TutorialController.Instance.tutorialArrow.activeSelf);

				main.onClickGoPlay();
				menu = Current<PlayMenuSubScene>(client, SSType.PlayMenu);
				Assert.True(menu.NormalB.enabled && menu.DuelB.enabled && menu.PracticeB.enabled);
				Assert.True(ApplicationModel.Instance.deckEditorTutorial, "the deck editor's tutorial is still to come");
				// Going back to the menu must not skip the tutorial a second time.
				Assert.Single(client.Server.ApiCalls, "SkipTutorial");
			}
		}

		[Fact]
		public void GambitListsTheModesStagesAndStartsThePickedOneAsAGambitBattleThatCostsItsStamina()
		{
			using (var client = new Client()) {
				// Stage 3 costs 9, so it stays locked and out of reach.
				client.Api("GambitList", "{\"gambitInfoList\": [" + Stage(1, 1, 1) + ", " + Stage(2, 0, 2) + ", " + Stage(3, 0, 9) + "]}");
				client.StartToMainMenu();
				Go<PlayMenuSubScene>(client, SSType.PlayMenu).onClickGoGamBit();
				GamBitSubScene gambit = Current<GamBitSubScene>(client, SSType.GamBit);
				Assert.True(client.RunUntil(() => gambit.factory.GetComponentsInChildren<TutorialParam>().Length == 3, 5));
				Assert.Equal(new[] { 1, 2 }, Ints(client, "GambitList", "userId", "mode"));
				Assert.Equal(ClientTextDefs.VisitGambit, Belt());
				TutorialParam[] stages = gambit.factory.GetComponentsInChildren<TutorialParam>();
				Assert.Equal(new[] { true, true, false }, stages.Select(t => t.isRelease).ToArray());
				stages[1].OnClickMatching();
				// The stamina label shows the picked stage's cost.
				Assert.Equal(new[] { "tip 2", "2" }, new[] { gambit.commentLabel.text, gambit.staminaLabel.text });
				Socket(client, 1007, Matched);
				// The stage's battle resumes (2014) on the server's board, which ends it at once.
				Socket(client, 2014, "[{\"id\": 20000, \"body\": {\"seqId\": 1, \"force\": 1, \"noticelist\": [{\"header\": 20, \"side\": 1, \"turnTime\": 60, \"remainTurnTime\": 60, \"players\": ["
					+ "{\"user_id\": 1, \"lp\": 20, \"championMid\": 10001, \"dcid\": 1}, {\"user_id\": 2, \"lp\": 20, \"championMid\": 10001, \"dcid\": 2}]}, {\"header\": 12, \"side\": 1, \"remainTurnTime\": 60}]}}]");
				// The stamina after the battle comes from this BattleEnd reply.
				client.Api("BattleEnd", "{\"winFlag\": 1, \"userInfo\": {\"userId\": 1, \"stamina\": 3}, \"clearQuestList\": []}");
				gambit.OnClickStart();
				Assert.True(client.RunUntil(() => SubSceneManager.Instance.nextSSType == SSType.BattleStage, 5));

				Assert.Equal("1007{\"user_id\":1,\"tutorialStage\":2,\"mode\":2}", Packets(client)[0].Name + Packets(client)[0].Json);
				BattleInfo b = ApplicationModel.Instance.battleInfo;
				Assert.Equal(new object[] { BattleType.Gambit, 2, "Stage 2", 0 }, new object[] { b.battle_type, b.mode, b.stageName, b.tutorialFlag });
				Assert.Equal(3, ApplicationModel.Instance.userInfo.stamina);

				// The result's gambit layout leads back to the stages.
				BattleFinishPanel finish = null;
				// Waits until the finish panel shows the gambit layout, naming the stage.
				Assert.True(client.RunUntil(() => (finish = UnityEngine.Object.FindObjectOfType<BattleFinishPanel>()) != null && finish.wgt.gambitStageCommonLabel.text == "Stage 2", 15));
				client.Run(1);
				finish.OnClickGambitHeBotton();
				Current<GamBitSubScene>(client, SSType.GamBit);
				// The whole round trip must raise no client error report.
				lock (client.Server.ErrorReports) Assert.Empty(client.Server.ErrorReports);
			}
		}

		[Fact]
		public void AGambitThatCostsMoreStaminaThanTheUserHasOffersToBuyAStaminaItemAndASearchWithoutAMatchKeepsNoCost()
		{
			using (var client = new Client()) {
				// Stage 2 costs 9, more than the user has, so starting it must send nothing and
				// offer the item instead.
				client.Api("GambitList", "{\"gambitInfoList\": [" + Stage(1, 1, 2) + ", " + Stage(2, 0, 9) + "]}");
				client.StartToMainMenu();
				GamBitSubScene gambit = Go<GamBitSubScene>(client, SSType.GamBit);
				Assert.True(client.RunUntil(() => gambit.factory.GetComponentsInChildren<TutorialParam>().Length == 2, 5));
				TutorialParam[] stages = gambit.factory.GetComponentsInChildren<TutorialParam>();
				stages[1].OnClickMatching();
				gambit.OnClickStart();
				client.Run(1);
				DialogLackStaminaItem lack = UnityEngine.Object.FindObjectOfType<DialogLackStaminaItem>();
				Assert.Equal("0", lack.ItemNumLabel.text);
				Assert.Empty(Packets(client));
				lack.noButton.SendMessage("OnClick");

				// The server ends the cheaper stage's search without a match: its cost is not left for a match made elsewhere.
				Socket(client, 1007, "[{\"id\": 11010, \"body\": {\"result\": 0}}]");
				stages[0].OnClickMatching();
				gambit.OnClickStart();
				// The search ends with one packet and a closed socket.
				Assert.True(client.RunUntil(() => Packets(client).Length == 1 && !SocketManager.Instance.connected, 5));
				gambit.onClickGoPlayMenu();
				Current<PlayMenuSubScene>(client, SSType.PlayMenu);
				// The cheaper stage's cost must not remain after a search that found no match.
				Assert.Equal(0, ApplicationModel.Instance.consumptionStamina);
			}
		}

		static string Stage(int n, int clear, int stamina = 0)
		{
			// Builds one stage entry, for example Stage(2, 0, 2) gives stage 2, not cleared,
			// costing 2 stamina, mode 2, named "Stage 2" with comment "tip 2". A stamina of 0
			// gives mode 1, which is what the tutorial list uses; any cost gives mode 2, the
			// gambit list.
			return "{\"tutorialStage\": " + n + ", \"clearFlag\": " + clear + ", \"stamina\": " + stamina + ", \"mode\": " + (stamina == 0 ? 1 : 2) + ", \"name\": \"Stage " + n + "\", \"comment\": \"tip " + n + "\"}";
		}

		static int[] Ints(Client client, string api, params string[] keys)
		{
			// Reads only the latest request to the api, and Last throws if none was made. Each
			// value is converted so it compares as an int.
			lock (client.Server.Requests) return keys.Select(k => Convert.ToInt32(client.Server.Requests.Last(r => r.Name == api).Map[k])).ToArray();
		}

		static string Belt()
		{
			// Takes the newest belt that carries data, or null when none is open.
			DialogBelt belt = UnityEngine.Object.FindObjectsOfType<DialogBelt>().LastOrDefault(d => d.dialogData != null);
			return belt == null ? null : belt.dialogData.textData["Message"];
		}

		static T Go<T>(Client client, SSType type) where T : Component
		{
			SubSceneManager.Instance.ChangeSubScene(type, 0.5f);
			return Current<T>(client, type);
		}

		static T Current<T>(Client client, SSType type) where T : Component
		{
			// Also waits for the input mask to lift, because clicks made during the transition
			// would be lost. On timeout the message names the scene type.
			Assert.True(client.RunUntil(() => SubSceneManager.Instance.currentSSType == type && !InputMask.enabled), "no " + type);
			return SubSceneManager.Instance.currentSubScene.GetComponent<T>();
		}

		/// <summary>
		/// The reply file must be written before the click that sends this pid, so every test calls
		/// this first. A later call for the same pid replaces the earlier reply.
		/// </summary>
		static void Socket(Client client, int pid, string json)
		{
			Directory.CreateDirectory(Path.Combine(client.Server.DataFolder, "socket"));
			File.WriteAllText(Path.Combine(client.Server.DataFolder, "socket", pid + ".json"), json);
		}

		static StandInServer.Call[] Packets(Client client)
		{
			// Copies under the lock so callers can enumerate and index a snapshot while the server
			// keeps appending.
			lock (client.Server.Packets) return client.Server.Packets.ToArray();
		}
	}
}
