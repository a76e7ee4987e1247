using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameServer;
using Xunit;

namespace Zallezo.Tests
{
	/// <summary>The battle: the battle server is the stand-in's TCP port, its notices come from socket/&lt;id&gt;.json.</summary>
	public class BattleTests
	{
		/// <summary>
		/// Two players at 20 life, the second named Rival; the first test expects Rival as the
		/// opponent because Init makes the client side 1.
		/// </summary>
		const string Players = "\"players\": [{\"user_id\": 1, \"lp\": 20, \"championMid\": 10001, \"mid\": 10001, \"dcid\": 1, \"name\": \"Player\"}, {\"user_id\": 2, \"lp\": 20, \"championMid\": 10001, \"mid\": 10001, \"dcid\": 2, \"name\": \"Rival\"}]";
		/// <summary>
		/// Header 1 notice: the client is side 1, it is side 1's turn, and the turn clock starts at
		/// 60.
		/// </summary>
		const string Init = "{\"header\": 1, \"side\": 1, \"activeSide\": 1, \"turnTime\": 60, \"remainTurnTime\": 60, " + Players + "}";
		/// <summary>
		/// Header 6 notice putting one creature, permanent pid 10 from card dcid 11, at position 1
		/// on side 1's board; it is the card placed in the first test and the attacker in the
		/// second.
		/// </summary>
		const string Creature = "{\"header\": 6, \"side\": 1, \"permanentList\": [{\"pid\": 10, \"dcid\": 11, \"mid\": 101, \"side\": 1, \"permanentType\": 1, \"active\": 1, \"position\": 1, \"power\": 2, \"health\": 3}]}";

		/// <summary>An ActNotify (20000) packet carrying the notices.</summary>
		static string Notify(int seqId, int force, params string[] notices)
		{
			// Notices are raw JSON strings joined with commas, so each must already be a complete
			// object; with none, noticelist is empty.
			return "{\"id\": 20000, \"body\": {\"seqId\": " + seqId + ", \"force\": " + force + ", \"noticelist\": [" + string.Join(", ", notices) + "]}}";
		}

		static void Reply(Client client, int pid, params string[] packets)
		{
			// Each call replaces that packet's whole answer file, so every answer packet for one
			// request goes into a single call; for example, Reply(client, 2000, a, b) writes "[a,
			// b]" to socket/2000.json.
			Directory.CreateDirectory(Path.Combine(client.Server.DataFolder, "socket"));
			File.WriteAllText(Path.Combine(client.Server.DataFolder, "socket", pid + ".json"), "[" + string.Join(", ", packets) + "]");
		}

		static List<StandInServer.Call> Packets(Client client)
		{
			lock (client.Server.Packets) return new List<StandInServer.Call>(client.Server.Packets);
		}

		/// <summary>From the main menu, the battle with the player's deck as a match notice starts it: its server at the stand-in's TCP port.</summary>
		static BattleStage StartBattle(Client client)
		{
			client.StartToMainMenu();
			BattleInfo binfo = ApplicationModel.Instance.battleInfo;
			// The id ends with the user id; the first test checks that the init packet and the
			// BattleEnd request both carry exactly this value.
			binfo.battle_id = "20261214000000-" + ApplicationModel.Instance.userInfo.userId;
			binfo.ip = StandInServer.Host;
			binfo.port = client.Server.TcpPort;
			binfo.isDummy = false;
			binfo.battle_type = BattleType.NormalMatch;
			binfo.isCustom = true;
			binfo.deckNo = 1;
			SubSceneManager.Instance.ChangeSubScene(SSType.BattleStage, 0.5f, false);
			// The answers must already be written with Reply, because the client sends its first
			// packet as soon as the battle stage opens.
			Assert.True(client.RunUntil(() => Packets(client).Count > 0), "nothing was sent to the battle server");
			return SubSceneManager.Instance.main.widgets.battleStage;
		}

		/// <summary>Starts the battle with the Init notice and runs until the player may act.</summary>
		static BattleStage Ready(Client client)
		{
			// Init alone: no mulligan or main phase follows, so the stage only waits for the
			// player's input.
			Reply(client, 2000, Notify(1, 0, Init));
			BattleStage stage = StartBattle(client);
			Assert.True(client.RunUntil(() => stage.isEnabledOrbit && !stage.isWaiting), "the battle did not begin");
			return stage;
		}

		static string Update(int seqId, int force, int remainTurnTime)
		{
			// Header 4 sets only side 1's remaining turn time, so which update was applied can be
			// read from battleData.remainTurnTime.
			return Notify(seqId, force, "{\"header\": 4, \"side\": 1, \"remainTurnTime\": " + remainTurnTime + "}");
		}

		[Fact]
		public void TheBattleStartsWithInitTakesTheMulliganPlacesACreatureAndTurnEndAndShowsTheResult()
		{
			using (var client = new Client()) {
				// Header 32 for turn 1 is the mulligan's answer; it brings the main phase in which
				// the turn end is enabled.
				string main = "{\"header\": 32, \"side\": 1, \"turn\": 1, \"cardList\": [{\"dcid\": 11, \"mid\": 101, \"side\": 1}]}";
				// The answer to 2000: Init, then header 2 dealing cards 11 and 12 to side 1, then
				// header 31, after which the mulligan is offered.
				Reply(client, 2000, Notify(1, 0, Init, "{\"header\": 2, \"side\": 1, \"cardList\": [{\"dcid\": 11, \"mid\": 101, \"side\": 1}, {\"dcid\": 12, \"mid\": 102, \"side\": 1}]}", "{\"header\": 31, \"side\": 1}"));
				Reply(client, 2001, Notify(2, 0, main));
				// The server offers the card's places; played there, it leaves the hand and stands on the board.
				Reply(client, 2019, Notify(3, 0, "{\"header\": 33, \"side\": 1, \"dcid\": 11, \"actionType\": 1, \"selectNum\": 1, \"cancelableFlag\": 1, \"positionList\": [{\"position\": 1}, {\"position\": 2}]}"));
				// The answer to the placement: header 9 plays card 11, Creature puts it on the
				// board as pid 10, and header 32 returns to the main phase.
				Reply(client, 2002, Notify(4, 0, "{\"header\": 9, \"side\": 1, \"dcid\": 11, \"mid\": 101}", Creature, "{\"header\": 32, \"side\": 1, \"turn\": 1}"));
				Reply(client, 2006, Notify(5, 0, "{\"header\": 12, \"side\": 1, \"turn\": 1}"));
				// The rating goes from 1500 before to 1520 after, which gives the "(20)" shown on
				// the finish panel.
				client.Api("BattleEnd", "{\"winFlag\": 1, \"beforeRating\": 1500, \"userInfo\": {\"userId\": 1, \"userName\": \"Player\", \"rating\": 1520, \"winCount\": 3, \"loseCount\": 1}, \"clearQuestList\": []}");
				BattleStage stage = StartBattle(client);

				// The first packet is the init (2000), carrying the battle id that StartBattle
				// set.
				StandInServer.Call init = Packets(client)[0];
				Assert.Equal("2000", init.Name);
				Assert.Equal(ApplicationModel.Instance.battleInfo.battle_id, init.Map["battle_id"]);
				Assert.True(client.RunUntil(() => stage.bui.selectTiming == SelectTimingType.Mulligan && !stage.isWaiting), "the mulligan was not offered");
				Assert.Equal(1, stage.battleData.you.side);
				Assert.Equal("Rival", stage.opponent.name);
				Assert.Equal("Rival", stage.subscene.widgets.OpponentNameLabel.text);

				// The second card is sent back; in the main phase the first one is played (its check first) on a place offered.
				stage.you.hands.Find(c => c.dcid == 12).SendMessage("OnClick");
				stage.subscene.OnConfirmBtnClick();
				Assert.True(client.RunUntil(() => stage.isEnabledTurnEnd), "the main phase did not come");
				Assert.Equal("2001", Packets(client)[1].Name);
				// The card sent back goes out with mid 0 and its dcid 12.
				Assert.Contains("\"cardList\":[{\"mid\":0,\"dcid\":12", Packets(client)[1].Json);
				stage.you.hands.Find(c => c.dcid == 11).SendMessage("OnClick");
				Assert.True(client.RunUntil(() => stage.bui.selectTiming == SelectTimingType.PlayCard), "no place was offered");
				Assert.Equal("2019", Packets(client)[2].Name);
				Assert.Equal(11, Convert.ToInt32(Packets(client)[2].Map["dcid"]));
				stage.widgets.characterSlot.transform.Find("11").SendMessage("OnClickMarker");
				Assert.True(client.RunUntil(() => stage.you.permanents.Count == 1 && stage.isEnabledTurnEnd), "the creature was not placed");
				// The marker click must send 2002 with position 1, the first place the server
				// offered.
				Assert.Equal(new[] { "2002", "1" }, new[] { Packets(client)[3].Name, Packets(client)[3].Map["position"].ToString() });
				Assert.DoesNotContain(stage.you.hands, c => c.dcid == 11);

				stage.OnClickTurnEnd();
				Assert.True(client.RunUntil(() => client.Server.ApiCalls.Contains("BattleEnd")), "the result was not asked for");
				StandInServer.Call turnEnd = Packets(client)[4];
				Assert.Equal("2006", turnEnd.Name);
				// The turn end carries seqId 4, the seq of the last notice taken (the placement's
				// answer), not its own answer's 5.
				Assert.Equal(4, Convert.ToInt32(turnEnd.Map["seqId"]));
				// Requests is shared with the server like Packets and is read under its lock too.
				lock (client.Server.Requests) Assert.Equal(ApplicationModel.Instance.battleInfo.battle_id, client.Server.Requests.Find(r => r.Name == "BattleEnd").Map["battleId"]);
				Assert.True(stage.isFinish);
				Assert.True(client.RunUntil(() => stage.widgets.finishPanel.wgt.changeRatingLabel.text == "(20)"), "the result was not shown");
				Assert.Equal(1520, ApplicationModel.Instance.userInfo.rating);

				stage.widgets.finishPanel.OnClickOK();
				// OK on the finish panel leaves the battle for the main menu.
				Assert.True(client.RunUntil(() => SubSceneManager.Instance.currentSSType == SSType.MainMenu), "the battle did not close");
			}
		}
		[Fact]
		public void AClickedCreatureIsCheckedThenAttacksTheChosenChampion()
		{
			using (var client = new Client()) {
				// With no mulligan in this answer, the main phase opens at once with creature pid
				// 10 already on the board.
				Reply(client, 2000, Notify(1, 0, Init, Creature, "{\"header\": 32, \"side\": 1, \"turn\": 1}"));
				// The server offers the attack (action type 2) on the opponent's champion (dcid 2).
				Reply(client, 2020, Notify(2, 0, "{\"header\": 33, \"side\": 1, \"pid\": 10, \"actionType\": 2, \"selectNum\": 1, \"cancelableFlag\": 1, \"cardList\": [{\"dcid\": 2, \"side\": 2}]}"));
				Reply(client, 2003, Notify(3, 0, "{\"header\": 8, \"side\": 1, \"pid\": 10, \"targetPid\": 2}", "{\"header\": 32, \"side\": 1, \"turn\": 1}"));
				BattleStage stage = StartBattle(client);
				Assert.True(client.RunUntil(() => stage.isEnabledTurnEnd && stage.you.permanents.Count == 1), "the main phase did not come");

				stage.you.permanents[0].SendMessage("OnClick");
				Assert.True(client.RunUntil(() => stage.bui.selectSubTiming == SelectTimingType.Sub_SelectAttack), "the attack was not offered");
				// Clicking the creature sends 2020 with its pid to ask for the attack's targets.
				Assert.Equal(10, Convert.ToInt32(Packets(client).Find(p => p.Name == "2020").Map["pid"]));

				var exceptions = new List<string>();
				// The callback is registered only now, so it collects exceptions thrown while the
				// attack is sent and shown.
				UnityEngine.Application.RegisterLogCallback((text, stack, type) => { if (type == UnityEngine.LogType.Exception) exceptions.Add(text); });
				stage.opponent.champion.SendMessage("OnClick");
				Assert.True(client.RunUntil(() => Packets(client).Exists(p => p.Name == "2003"), 5), "the attack was not sent");
				StandInServer.Call attack = Packets(client).Find(p => p.Name == "2003");
				Assert.Equal(10, Convert.ToInt32(attack.Map["pid"]));
				// The target is matched as JSON text with no spaces, so field order and spacing in
				// the sent packet matter.
				Assert.Contains("{\"targetType\":" + TargetBeingType.Player + ",\"targetId\":" + stage.opponent.champion.pid + "}", attack.Json);
				// The attack is shown (the creature strikes, the champion shakes) and ends: the next notice is taken.
				Assert.True(client.RunUntil(() => stage.isEnabledTurnEnd && !stage.isWaiting, 10), "the attack did not end");
				// One more second of frames lets late steps of the attack's display throw before
				// the list is checked.
				client.Run(1);
				Assert.Empty(exceptions);
			}
		}

		[Fact]
		public void ChatAndFocusGoToTheServerAndTheOpponentsChatPlayAndFocusAreShown()
		{
			using (var client = new Client()) {
				// The opponent draws a card and plays it as a creature, then looks at that creature.
				string opponentPlays = Notify(2, 0, "{\"header\": 2, \"side\": 2, \"cardList\": [{\"dcid\": 21, \"mid\": 102, \"side\": 2}]}", "{\"header\": 9, \"side\": 2, \"dcid\": 21, \"mid\": 102}",
					"{\"header\": 6, \"side\": 2, \"permanentList\": [{\"pid\": 20, \"dcid\": 21, \"mid\": 102, \"side\": 2, \"permanentType\": 1, \"active\": 1, \"position\": 7, \"power\": 1, \"health\": 1}]}");
				// Four packets answer the chat: 12015 carries the player's chat 3, 20002 the
				// opponent's chat 5, then the opponent's play, then 20001 focusing on permanent
				// 20.
				Reply(client, 2015, "{\"id\": 12015, \"body\": {\"side\": 1, \"chat_number\": 3}}", "{\"id\": 20002, \"body\": {\"side\": 2, \"chat_number\": 5}}",
					opponentPlays, "{\"id\": 20001, \"body\": {\"targetInfoList\": [{\"targetType\": 0, \"targetId\": 20}]}}");
				BattleStage stage = Ready(client);
				var exceptions = new List<string>();
				// Here logged errors count as well as exceptions.
				UnityEngine.Application.RegisterLogCallback((text, stack, type) => { if (type == UnityEngine.LogType.Exception || type == UnityEngine.LogType.Error) exceptions.Add(text); });

				stage.subscene.widgets.radioChat.transform.Find("3").SendMessage("OnClick");
				Assert.True(client.RunUntil(() => stage.subscene.widgets.radiomesseage.text == "wait!!!"), "the opponent's chat was not shown");
				StandInServer.Call chat = Packets(client).Find(p => p.Name == "2015");
				Assert.Equal(3, Convert.ToInt32(chat.Map["chat_number"]));
				Assert.True(client.RunUntil(() => stage.subscene.widgets.eyeIcon.gameObject.activeSelf, 10), "the opponent's focus was not shown");
				// The opponent's drawn card 21 became permanent 20, so the hand ends empty.
				Assert.Equal(20, stage.opponent.permanents.Single().pid);
				Assert.Empty(stage.opponent.hands);
				Assert.Empty(exceptions);

				// Target type 0 with the champion's pid must go out as a 2016 packet carrying that
				// target id.
				stage.SetFocus(0, stage.opponent.champion.pid);
				Assert.True(client.RunUntil(() => Packets(client).Exists(p => p.Name == "2016")), "the focus was not sent");
				Assert.Contains("\"targetId\":" + stage.opponent.champion.pid, Packets(client).Find(p => p.Name == "2016").Json);
			}
		}

		[Fact]
		public void ConcedeFromTheBattleMenuAsksFirstAndSendsConcede()
		{
			using (var client = new Client()) {
				BattleStage stage = Ready(client);

				stage.subscene.OnClickMenu();
				Assert.True(client.RunUntil(() => UnityEngine.Object.FindObjectOfType<DialogMenuBattle>() != null, 5), "the battle menu did not open");
				SocialTests.Press<DialogMenuBattle>("Concede");
				Assert.True(client.RunUntil(() => UnityEngine.Object.FindObjectOfType<DialogTwoButton>() != null, 5), "the concede was not asked about");
				// Pressing Concede alone sends nothing; only the confirm dialog's OK sends 2009.
				Assert.DoesNotContain(Packets(client), p => p.Name == "2009");

				SocialTests.Press<DialogTwoButton>("OK");
				Assert.True(client.RunUntil(() => Packets(client).Exists(p => p.Name == "2009"), 5), "the concede was not sent");
				Assert.Equal(ApplicationModel.Instance.battleInfo.battle_id, Packets(client).Find(p => p.Name == "2009").Map["battle_id"]);
				Assert.True(stage.isOutGame);
			}
		}

		[Fact]
		public void TheHistoryDialogListsTheBattlesEntries()
		{
			using (var client = new Client()) {
				BattleStage stage = Ready(client);
				// One entry of type SPELL_CREATURE for side 1, mid 101.
				stage.history.Add(new HistoryBase(new PermanentHistory { side = 1, mid = 101, dcid = 11 }, new List<PermanentHistory>(), (int)HistoryType.SPELL_CREATURE, 1));

				stage.OnClickHistory();
				Assert.True(client.RunUntil(() => UnityEngine.Object.FindObjectOfType<DialogHistory>() != null, 5), "the history was not shown");
				UILabel list = UnityEngine.Object.FindObjectOfType<DialogHistory>().GetComponentInChildren<UITextList>().GetComponent<UILabel>();
				// The label's whole text is compared, so any change to the line's format breaks
				// this check.
				Assert.Equal("1. Side: 1, Type: SPELL_CREATURE, source: [pid: 101,Mid: 101]", list.text);
			}
		}

		[Fact]
		public void NotifiesAreTakenInSeqOrderAndAGapAsksForAResume()
		{
			using (var client = new Client()) {
				// Seq 2 is taken, a second seq 2 is stale, seq 4 leaves a gap (resume), seq 3 comes while the resume is awaited.
				Reply(client, 2015, Update(2, 0, 22), Update(2, 0, 11), Update(4, 0, 44), Update(3, 0, 33));
				BattleStage stage = Ready(client);

				// Any packet draws the 2015 answer; SendChat(1) sends one.
				stage.SendChat(1);
				Assert.True(client.RunUntil(() => Packets(client).Exists(p => p.Name == "2014")), "no resume was asked for");
				client.Run(1);
				// Only the first seq 2 was applied: 22 stays, the stale 11 is dropped, and neither
				// 44 nor 33 is taken while the resume is awaited.
				Assert.Equal(22, stage.battleData.remainTurnTime);

				// The resume's answer is forced: it is taken whatever its seq, and the next action carries that seq.
				Reply(client, 2014, Notify(1, 1, "{\"header\": 4, \"side\": 1, \"remainTurnTime\": 55}", "{\"header\": 32, \"side\": 1}"));
				stage.SendResumeTest();
				Assert.True(client.RunUntil(() => stage.isEnabledTurnEnd), "the forced notice was not taken");
				Assert.Equal(55, stage.battleData.remainTurnTime);
				stage.OnClickTurnEnd();
				Assert.True(client.RunUntil(() => Packets(client).Exists(p => p.Name == "2006"), 5), "the turn end was not sent");
				// seqId 1 comes from the forced notice, though it is lower than the 2 already
				// taken.
				Assert.Equal(1, Convert.ToInt32(Packets(client).Find(p => p.Name == "2006").Map["seqId"]));
			}
		}

		[Fact]
		public void AnErrorNoticeStopsTheInputAndClosesTheBattle()
		{
			using (var client = new Client()) {
				// A 40000 packet with a status is the error notice that answers the first chat.
				Reply(client, 2015, "{\"id\": 40000, \"body\": {\"status\": 15}}");
				BattleStage stage = Ready(client);

				stage.SendChat(1);
				Assert.True(client.RunUntil(() => UnityEngine.Object.FindObjectOfType<DialogBelt>() != null, 5), "the error was not shown");
				stage.SendChat(2);
				client.Run(1);
				// After the error, the second chat is not sent, so exactly one 2015 packet is
				// recorded.
				Assert.Single(Packets(client), p => p.Name == "2015");

				SocialTests.Press<DialogBelt>("ButtonCenter");
				// Closing the error keeps the login; only the battle is left.
				Assert.True(ApplicationModel.Instance.isLoggedIn);
				Assert.True(client.RunUntil(() => SubSceneManager.Instance.currentSSType == SSType.MainMenu), "the battle did not close");
			}
		}

		[Fact]
		public void TheParserCarriesTheNoticeAndTheRequestFields()
		{
			var response = new Zallezo.data.ActNotifyResponse { seqId = 7, force = 1, noticelist = new List<Zallezo.data.ActNotifyInfo> {
				new Zallezo.data.ActNotifyInfo { header = 1, players = new List<Zallezo.data.PlayerInfo> { new Zallezo.data.PlayerInfo { lp = 20, name = "A" }, new Zallezo.data.PlayerInfo { lp = 18, name = "B" } } },
				new Zallezo.data.ActNotifyInfo { header = 4, players = new List<Zallezo.data.PlayerInfo> { new Zallezo.data.PlayerInfo { lp = 3, name = "C" } },
					permanentList = new List<Zallezo.data.PermanentInfo> { new Zallezo.data.PermanentInfo { pid = 9, health = 4 } } } } };
			List<ServerToClientParam> list = BattleParamParser.ParseToClient(response);
			Assert.Equal(new[] { 1, 4 }, list.ConvertAll(p => p.header).ToArray());
			// seqId 7 and force 1 are set only on the response, yet every param carries them, here
			// the second one.
			Assert.Equal(7, list[1].parentSeqId);
			Assert.Equal(1, list[1].parentForce);
			// Side 2 gives the second entry of the header 1 notice's player list, B with 18 life.
			Assert.Equal("B", list[0].GetPlayerBySide(2).name);
			Assert.Equal(18, list[0].GetPlayerBySide(2).lp);
			// A single player is not copied.
			Assert.NotEqual("C", list[1].GetPlayerBySide(1).name);
			Assert.Equal(9, list[1].permanentList[0].pid);
			Assert.Equal(4, list[1].permanentList[0].health);

			var turnEnd = new ClientToServerParam(ClientToServerHeader.TurnEnd) { turn = 3, timeoutFlag = 1, seqId = 5 };
			var sent = (Zallezo.data.TurnEndRequest)BattleParamParser.ParseToServer(turnEnd, "b1", 42);
			// battle_id and user_id come from ParseToServer's arguments; turn, timeoutFlag and
			// seqId are copied from the param.
			Assert.Equal(new object[] { "b1", 42, 3, 1, 5 }, new object[] { sent.battle_id, sent.user_id, sent.turn, sent.timeoutFlag, sent.seqId });
			var attack = new ClientToServerParam(ClientToServerHeader.Attack) { pid = 8 };
			attack.targetInfoList.Add(new TargetInfo { targetType = 0, targetId = 2 });
			var attackSent = (Zallezo.data.AttackRequest)BattleParamParser.ParseToServer(attack, "b1", 42);
			Assert.Equal(8, attackSent.pid);
			Assert.Equal(2, attackSent.targetInfoList[0].targetId);
			// Concede has no fields of its own and is sent as a CommonRequest.
			Assert.IsType<Zallezo.data.CommonRequest>(BattleParamParser.ParseToServer(new ClientToServerParam(ClientToServerHeader.Concede), "b1", 42));
		}
	}
}
