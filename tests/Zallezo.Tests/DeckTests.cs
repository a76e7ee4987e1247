using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using GameServer;
using UnityEngine;
using Xunit;

namespace Zallezo.Tests
{
	public class DeckTests
	{
		/// <summary>
		/// The deck editor widget, reached through the sub-scene manager, so it is only usable
		/// after StartToMainMenu has created the manager.
		/// </summary>
		static DeckEditor Editor { get { return SubSceneManager.Instance.main.widgets.deckEditor; } }

		/// <summary>
		/// Reads the component from whatever sub-scene is current, so asking for the wrong one
		/// gives null and the caller's next member access throws.
		/// </summary>
		static T Scene<T>() where T : Component { return SubSceneManager.Instance.currentSubScene.GetComponent<T>(); }

		/// <summary>
		/// The mids the collection grid displays on its current page, in display order, ready to
		/// compare with expected arrays.
		/// </summary>
		static int[] Shown() { return Editor.collectionGrid.GetDisplayingCards().Select(c => c.mid).ToArray(); }

		/// <summary>
		/// A transition has settled only when the current and next sub-scene both match and the
		/// input mask is off; 10 s is game time, and RunUntil still gives at least 10 s of real
		/// time.
		/// </summary>
		static bool Reach(Client client, SSType type)
		{
			return client.RunUntil(() => SubSceneManager.Instance.currentSSType == type && SubSceneManager.Instance.nextSSType == type && !InputMask.enabled, 10f);
		}

		/// <summary>
		/// Master data with three champions (10001 Neutral, 10011 Order with health 20, 10021 War: token cards, so listed as
		/// champions only),
		/// Order cards 1101..1117 (cost (i+1)/2; odd i up to 15 creatures with power i % 4 and health 2, the others sorceries)
		/// and War cards 1201, 1202. The player owns three 1101, two of each other Order card up to 1115, one 1116, one 1201 and one Ladon
		/// heart; champion 10021 is locked (a heart unlocks it, or "heart.10021" buys one). Every card's art is served. Decks: 1 the shipped one,
		/// 2 "Order" (1101..1114 twice, 1115 once: 29 cards), 3 "Full" (1101..1115 twice).
		/// </summary>
		static void WriteData(Client client, int maxDeckNum = 3)
		{
			// The column order every row below follows; in the 10011 row, for example, token is 1,
			// spell_type 5, faction 1 and health 20.
			var csv = new StringBuilder("mid,name_en,info_en,flavor_text,asset_name,token,rarity,spell_type,series,faction,mana_cost,power,health,tribe,creator_id,icon_type\n");
			csv.Append("10001,Neutral Champion,,,c10001,1,1,5,0,5,0,0,9,0,0,0\n10011,Order Champion,,,c10011,1,1,5,0,1,0,0,20,0,0,0\n10021,War Champion,,,c10021,1,1,5,0,2,0,0,9,0,0,0\n");
			// 1201 has spell_type 1 like the creatures below (cost 1, power 1, health 1); 1202 has
			// spell_type 2 like the sorceries (cost 3).
			csv.Append("1201,War Axe,,,c1201,0,1,1,0,2,1,1,1,0,0,0\n1202,War Cry,,,c1202,0,1,2,0,2,3,0,0,0,0,0\n");
			// owned starts with the single 1201, and the loop adds the Order cards after it.
			var owned = new JsonArray(new JsonObject { ["mid"] = 1201, ["num"] = 1 });
			JsonArray order = new JsonArray(), full = new JsonArray();
			// Worked rows: i = 7 is a creature with cost (7+1)/2 = 4, power 7 % 4 = 3 and health
			// 2; i = 8 is a sorcery with cost 4 and no stats; i = 17 is odd but not below 16, so
			// it is a sorcery.
			for (int i = 1; i <= 17; i++) {
				// The names matter to the searches: only "Sage (Old)" holds the literal "(old)",
				// and "Old Squire" does not.
				string name = i == 15 ? "Sage (Old)" : i == 16 ? "Knightmare" : i == 17 ? "Old Squire" : "Knight " + i;
				bool creature = i % 2 == 1 && i < 16;
				csv.AppendFormat("{0},{1},,,c{0},0,1,{2},0,1,{3},{4},{5},0,0,0\n", 1100 + i, name, creature ? 1 : 2, (i + 1) / 2, creature ? i % 4 : 0, creature ? 2 : 0);
				// 1117 is left out, so it shows with num 0 in the collection and the dust panel
				// has none to sell; 1101 gets three copies so the two-copy cap can be tested.
				if (i <= 16) {
					owned.Add(new JsonObject { ["mid"] = 1100 + i, ["num"] = i == 16 ? 1 : i == 1 ? 3 : 2 });
				}
				// Order gets 14 × 2 + 1 = 29 cards and Full gets 15 × 2 = 30, so one deck is one
				// short and the other is complete.
				if (i <= 15) {
					order.Add(new JsonObject { ["mid"] = 1100 + i, ["num"] = i == 15 ? 1 : 2 });
					full.Add(new JsonObject { ["mid"] = 1100 + i, ["num"] = 2 });
				}
			}
			File.WriteAllText(Path.Combine(client.Server.DataFolder, "files", "master", "m_card.csv"), csv.ToString());
			// Each card's art is served: its picture and its two models.
			string bundles = Path.Combine(client.Server.DataFolder, "files", "bundles", "Standalone");
			// Range(1101, 17) covers 1101 to 1117; each mid gets one picture and a low and a high
			// model.
			foreach (int mid in new[] { 10001, 10011, 10021, 1201, 1202 }.Concat(Enumerable.Range(1101, 17))) {
				File.WriteAllText(Path.Combine(bundles, "Image", "card", "card_" + mid + ".unity3d"), "Texture2D");
				File.WriteAllText(Path.Combine(bundles, "Creature", "c" + mid + "_low.unity3d"), "GameObject MeshRenderer");
				File.WriteAllText(Path.Combine(bundles, "Creature", "c" + mid + "_high.unity3d"), "GameObject MeshRenderer");
			}

			string path = Path.Combine(client.Server.DataFolder, "api", "GameStart.json");
			JsonNode start = JsonNode.Parse(File.ReadAllText(path));
			// With the default of 3 and three decks the player is at the limit; passing 4 leaves
			// room for one new deck, which is then saved under id 4.
			start["userInfo"]["maxDeckNum"] = maxDeckNum;
			start["cardInfoList"] = owned;
			start["deckInfoList"].AsArray().Add(new JsonObject { ["deckId"] = 2, ["deckName"] = "Order", ["championMid"] = 10011, ["cardInfoList"] = order });
			start["deckInfoList"].AsArray().Add(new JsonObject { ["deckId"] = 3, ["deckName"] = "Full", ["championMid"] = 10011, ["cardInfoList"] = full });
			// 10011 gets enable_flag 1 and 10021 gets 2; the unlock test reads 2 as locked and 1
			// as unlocked.
			start["championInfoList"].AsArray().Add(new JsonObject { ["championMid"] = 10011, ["enable_flag"] = 1 });
			start["championInfoList"].AsArray().Add(new JsonObject { ["championMid"] = 10021, ["enable_flag"] = 2 });
			// The single item of type 6 is the one heart the unlock dialog counts as "1".
			start["itemInfoList"] = new JsonArray(new JsonObject { ["type"] = 6, ["num"] = 1 });
			start["sellItemList"] = new JsonArray(new JsonObject { ["productId"] = "deck.slot", ["price"] = "$0.99", ["objectType"] = 7, ["objectNum"] = 1 },
				new JsonObject { ["productId"] = "heart.10021", ["price"] = "$1.99", ["objectType"] = 6, ["objectId"] = 10021, ["objectNum"] = 1 });
			File.WriteAllText(path, start.ToJsonString());
			JsonNode beat = JsonNode.Parse(File.ReadAllText(Path.Combine(client.Server.DataFolder, "api", "HeartBeat.json")));
			// The lists are copied into HeartBeat so later heartbeats keep the same champions and
			// items; DeepClone is needed because a JsonNode that already has a parent cannot be
			// added to a second one.
			beat["championInfoList"] = start["championInfoList"].DeepClone();
			beat["itemInfoList"] = start["itemInfoList"].DeepClone();
			client.Api("HeartBeat", beat.ToJsonString());
			client.Api("DeckEdit", "{\"deckInfoList\": []}");
		}

		/// <summary>From the main menu to the deck list, with the editor's 3D body loaded.</summary>
		static void ToDeckList(Client client)
		{
			client.StartToMainMenu();
			Scene<MainMenuSubScene>().onClickGoDeckEditor();
			Assert.True(Reach(client, SSType.DeckSelectForEdit));
			// The editor's 3D body loads after the sub-scene has arrived, so the tests also wait
			// for it.
			Assert.True(client.RunUntil(() => Editor.deckBody != null));
		}

		static DrawnDeck Deck(int id)
		{
			// First throws if no listed deck carries that id.
			return Scene<DeckSelectForEditSubScene>().deckListPanel.grid.GetComponentsInChildren<DrawnDeck>().First(d => d.deckId == id);
		}

		/// <summary>A touch on the object: pressed, released, clicked.</summary>
		static void Tap(Component target)
		{
			target.gameObject.SendMessage("OnPress", true);
			target.gameObject.SendMessage("OnPress", false);
			target.SendMessage("OnClick");
		}

		/// <summary>Taps deck 2 in the list and waits for the editor.</summary>
		static void EditOrderDeck(Client client)
		{
			Tap(Deck(2));
			Assert.True(Reach(client, SSType.DeckEdit));
			// The extra second lets the editor finish opening before the test touches its cards.
			client.Run(1);
		}

		/// <summary>Holds the card until its hold fires, lets go and waits for its detail.</summary>
		static DeckCardDetailSubScene Hold(Client client, DrawnCard card)
		{
			card.SendMessage("OnPress");
			// 0.3 s of held press lets the hold fire before the release, so the release opens the
			// detail instead of acting as a tap.
			client.Run(0.3f);
			card.SendMessage("OnRelease");
			Assert.True(Reach(client, SSType.DeckCardDetail));
			return Scene<DeckCardDetailSubScene>();
		}

		static DrawnCard3D GridCard(int mid)
		{
			// Last takes the final match in hierarchy order when several grid objects carry the
			// mid, and throws when none does.
			return Editor.gridPage.GetComponentsInChildren<DrawnCard3D>().Last(c => c.mid == mid);
		}

		/// <summary>The user lets go of the card (a tap).</summary>
		static void Release(DrawnCard card)
		{
			// A lone release acts as a tap: in the editor it adds one copy of the card when the
			// rules allow it.
			card.SendMessage("OnRelease");
		}

		static void PressDialog(string button)
		{
			SocialTests.Press<DialogTwoButton>(button);
		}

		/// <summary>Runs until the API's nth request (from 1) has come, lets its answer arrive and gives the request.</summary>
		static StandInServer.Call Request(Client client, string api, int nth = 1)
		{
			// Server threads append to Requests while the test runs, so the filtered snapshot is
			// taken under the same lock.
			Func<StandInServer.Call[]> calls = () => { lock (client.Server.Requests) return client.Server.Requests.Where(r => r.Name == api).ToArray(); };
			Assert.True(client.RunUntil(() => calls().Length >= nth, 10), api + " was not requested");
			// The short sleep gives the server thread time to answer, and the half second of
			// frames lets the client handle that answer before the test asserts.
			System.Threading.Thread.Sleep(50);
			client.Run(0.5f);
			// nth counts from 1, so the second DeckEdit request is at index 1.
			return calls()[nth - 1];
		}

		static string Cards(StandInServer.Call call)
		{
			// The request map holds cardInfoList as an object array of dictionaries, which is
			// formatted as "1101x2,1102x2,…"; the casts throw if the shape differs.
			return string.Join(",", ((object[])call.Map["cardInfoList"]).Cast<Dictionary<object, object>>().Select(c => c["mid"] + "x" + c["num"]));
		}

		[Fact]
		public void TheDeckListShowsTheDecksRemembersThePressedOneAndOpensItInTheEditor()
		{
			using (var client = new Client()) {
				WriteData(client);
				ToDeckList(client);
				Assert.Equal(new[] { "Deck 1", "Order", "Full" }, Scene<DeckSelectForEditSubScene>().deckListPanel.grid.GetComponentsInChildren<DrawnDeck>().Select(d => d.wgt.deckNameLabel.text).ToArray());

				EditOrderDeck(client);
				// Tapping a deck records it as the last used deck.
				Assert.Equal(2, PlayerPrefs.GetInt(PPKey.LastUseDeck));
				Assert.Equal(2, Editor.editingDeckId);
				Assert.Equal(10011, Editor.champion.championMid);
				// The champion's health of 20 is on the two-digit face: tens, then ones.
				Renderer health = Editor.selectedChampion.drawnCard.widgets.rendDef2;
				Assert.Equal(new[] { "cre_2", "cre_0" }, health.materials.Select(m => m.mainTexture.name).ToArray());
				Assert.Equal(FactionType.Order, Editor.currentFaction);
				// 29 is deck 2's count: fourteen pairs and one 1115.
				Assert.Equal(29, Editor.GetCardNum());
				Assert.Equal("29/30", Editor.cardNumLabel.text);
			}
		}

		[Fact]
		public void AnEditedAndRenamedDeckIsSavedWithItsThirtyCards()
		{
			using (var client = new Client()) {
				WriteData(client);
				ToDeckList(client);
				EditOrderDeck(client);
				Scene<DeckEditSubScene>().OnClickRight();
				client.Run(1);
				// The editor shows eight cards a page without the champion, so page one holds 1101
				// to 1108 and page two 1109 to 1116.
				Assert.Equal(new[] { 1109, 1110, 1111, 1112, 1113, 1114, 1115, 1116 }, Shown());
				Release(GridCard(1115));
				Assert.Equal("30/30", Editor.cardNumLabel.text);
				// At 30 cards the end button changes to its done sprite.
				Assert.Equal("header_icon_done", Editor.endIcon.normalSprite);

				Scene<DeckEditSubScene>().OnClickMenu();
				Assert.True(Reach(client, SSType.DeckMenu));
				// The new name is typed into the deck menu's championName field, which the save
				// then carries as deckName.
				Scene<DeckMenuSubScene>().championName.value = "Knights";
				Scene<DeckMenuSubScene>().OnCloseClick();
				Assert.True(Reach(client, SSType.DeckEdit));
				client.Run(1);
				Scene<DeckEditSubScene>().OnClickBack();

				StandInServer.Call save = Request(client, "DeckEdit");
				Assert.Equal(2, Convert.ToInt32(save.Map["deckId"]));
				Assert.Equal("Knights", save.Map["deckName"]);
				Assert.Equal(10011, Convert.ToInt32(save.Map["championMid"]));
				// Range(1101, 15) gives "1101x2" up to "1115x2", the full 30-card list.
				Assert.Equal(string.Join(",", Enumerable.Range(1101, 15).Select(m => m + "x2")), Cards(save));
				Assert.True(Reach(client, SSType.DeckSelectForEdit));
			}
		}

		[Fact]
		public void AHeldDeckOpensTheDeckMenuWhichDeletesItAfterTheServerAnswers()
		{
			using (var client = new Client()) {
				WriteData(client);
				ToDeckList(client);
				// A press with no release is a hold, which opens the deck menu for that deck
				// instead of the editor.
				Deck(2).gameObject.SendMessage("OnPress", true);
				Assert.True(Reach(client, SSType.DeckMenu));
				Assert.Equal(2, Editor.editingDeckId);
				Scene<DeckMenuSubScene>().OnClickDelete();
				PressDialog("OK");
				Assert.Equal(2, Convert.ToInt32(Request(client, "DeckDelete").Map["deckId"]));
				// The client drops deck 2 from its model only after the server has answered the
				// DeckDelete request.
				Assert.Equal(new[] { 1, 3 }, ApplicationModel.Instance.deckInfoList.Select(d => d.deckId).ToArray());
				Assert.Equal(0, Editor.lastEditDeckid);
			}
		}

		[Fact]
		public void ANewDeckIsBuiltFromAFactionAndAChampionAndSavedUnderTheNextId()
		{
			using (var client = new Client()) {
				WriteData(client, 4);
				ToDeckList(client);
				Scene<DeckSelectForEditSubScene>().OnClickNewDeck();
				Assert.True(Reach(client, SSType.DeckChooseFaction));
				// Plate 0 is the Order faction here, as the champion list holding only 10011
				// shows; plate 1 is War in the unlock test.
				Tap(Editor.factionCase.plateList[0]);
				Assert.True(Reach(client, SSType.DeckChooseAspiroi));
				client.Run(1);
				Assert.Equal(new[] { 10011 }, Shown());
				GridCard(10011).SendMessage("OnClick");
				Assert.True(Reach(client, SSType.DeckEdit));
				client.Run(1);
				// A new deck starts with this default name, the chosen champion and no cards.
				Assert.Equal("New CABAL", Editor.currentDeckInfo.deckName);
				Assert.Equal(10011, Editor.champion.championMid);
				Assert.Equal(0, Editor.GetCardNum());

				foreach (int mid in Enumerable.Range(1101, 15)) {
					// 1109 is the first card of the second page, so the page is turned before it.
					if (mid == 1109) {
						Scene<DeckEditSubScene>().OnClickRight();
						client.Run(1);
					}
					// Two taps, 0.3 s apart, add both copies; 15 mids × 2 make 30.
					Release(GridCard(mid));
					client.Run(0.3f);
					Release(GridCard(mid));
					client.Run(0.3f);
				}
				Assert.Equal("30/30", Editor.cardNumLabel.text);
				Scene<DeckEditSubScene>().OnClickBack();
				StandInServer.Call save = Request(client, "DeckEdit");
				// Decks 1 to 3 exist, so the new one is saved under id 4.
				Assert.Equal(4, Convert.ToInt32(save.Map["deckId"]));
				Assert.Equal("New CABAL", save.Map["deckName"]);
				Assert.Equal(10011, Convert.ToInt32(save.Map["championMid"]));
			}
		}

		[Fact]
		public void TheCollectionPagesThroughAFactionAndOnIntoTheNextOne()
		{
			using (var client = new Client()) {
				WriteData(client);
				ToDeckList(client);
				HeaderController.Instance.OnClickDeckModeChange();
				Assert.True(Reach(client, SSType.CardCollection));
				client.Run(1);
				Editor.factionCase.ClickFaction(Editor.factionCase.plateList[0]);
				// The collection lists the champion first, so page one ends at 1107; no earlier
				// page exists, so the left button is hidden.
				Assert.Equal(new[] { 10011, 1101, 1102, 1103, 1104, 1105, 1106, 1107 }, Shown());
				Assert.False(Editor.leftButton.gameObject.activeSelf);

				CardCollectionSubScene collection = Scene<CardCollectionSubScene>();
				collection.OnMoveRight();
				collection.OnMoveRight();
				// Two turns pass page two (1108 to 1115) and reach page three, which holds just
				// 1116 and the unowned 1117.
				Assert.Equal(new[] { 1116, 1117 }, Shown());
				Assert.Equal(0, Editor.collectionGrid.GetDisplayingCards()[1].num);
				// The right button stays visible on Order's last page because the next faction
				// follows.
				Assert.True(Editor.rightButton.gameObject.activeSelf);

				// Once the page's flips are over, a turn whose empty cells stay empty still ends.
				client.Run(1);
				int turned = 0;
				Editor.collectionGrid.finishCardRotate += () => turned++;
				collection.OnMoveRight();
				Assert.Equal(FactionType.War, Editor.currentFaction);
				Assert.Equal(new[] { 10021, 1201, 1202 }, Shown());
				client.Run(1);
				// The page has only three cards in its eight cells, and the rotation still
				// finishes exactly once.
				Assert.Equal(1, turned);
				collection.OnMoveLeft();
				Assert.Equal(FactionType.Order, Editor.currentFaction);
				// Turning left from War's first page goes back to Order's last page.
				Assert.Equal(new[] { 1116, 1117 }, Shown());
			}
		}

		[Fact]
		public void TheSearchNarrowsTheCollectionByWordAndManaCost()
		{
			using (var client = new Client()) {
				WriteData(client);
				ToDeckList(client);
				HeaderController.Instance.OnClickDeckModeChange();
				Assert.True(Reach(client, SSType.CardCollection));
				client.Run(1);
				Editor.factionCase.ClickFaction(Editor.factionCase.plateList[0]);
				Scene<CardCollectionSubScene>().OnClickSearch();
				Assert.True(Reach(client, SSType.DeckSearch));

				DeckSearchSubScene search = Scene<DeckSearchSubScene>();
				search.transform.Find("tabMana").SendMessage("OnClick");
				client.Run(0.2f);
				// The mana tab shows nine cost toggles.
				Assert.Equal(9, search.grid.GetComponentsInChildren<UIToggle>().Length);
				search.grid.transform.Find("Mana1").SendMessage("OnClick");
				search.SearchWord.value = "KNIGHT";
				search.OnClickSearch();

				Assert.True(Reach(client, SSType.CardCollection));
				client.Run(1);
				Assert.True(Editor.Searchflg);
				Assert.True(Scene<CardCollectionSubScene>().onSearchBtn.gameObject.activeSelf);
				// "KNIGHT" finds the "Knight" names, so the word is matched without regard to
				// case.
				Assert.Equal(new[] { 1103, 1104, 1105, 1106, 1107, 1108, 1109, 1110 }, Shown());
			}
		}

		[Fact]
		public void ALockedChampionsDetailUnlocksItWithAHeartButNotWithAnUnpaidPurchase()
		{
			using (var client = new Client()) {
				WriteData(client, 4);
				ToDeckList(client);
				Scene<DeckSelectForEditSubScene>().OnClickNewDeck();
				Assert.True(Reach(client, SSType.DeckChooseFaction));
				Editor.factionCase.ClickFaction(Editor.factionCase.plateList[1]);
				Assert.True(Reach(client, SSType.DeckChooseAspiroi));
				client.Run(1);
				GridCard(10021).SendMessage("OnPress");
				Assert.True(Reach(client, SSType.DeckCardDetail));
				// Pressing the locked War champion opens its detail and asks the server for that
				// card's detail.
				Assert.Equal(10021, Convert.ToInt32(Request(client, "CardDetail").Map["mid"]));
				DeckCardDetailSubScene detail = Scene<DeckCardDetailSubScene>();
				Assert.True(detail.unlockBtn.gameObject.activeSelf);
				// A locked champion offers unlock and cannot be added.
				Assert.False(detail.addBtn.gameObject.activeSelf);

				detail.OnNotOpenCardClick();
				DialogElevateAspiroi dialog = UnityEngine.Object.FindObjectOfType<DialogElevateAspiroi>();
				Assert.Equal("1", dialog.wgt.ladonNumLabel.text);
				// The store found no such product, so its price is the unpaid one.
				Assert.Equal("$0.00", dialog.wgt.priceLabel.text);
				dialog.OnClickPayMoney();
				dialog.transform.Find("confirmButton").SendMessage("OnClick");
				Assert.Equal("heart.10021", Request(client, "BuyItem").Map["productId"]);
				client.Run(1);
				// The money purchase only sends BuyItem; the champion stays locked and the detail
				// stays open.
				Assert.Equal(2, ApplicationModel.Instance.GetChampion(10021).enable_flag);
				Assert.Equal(SSType.DeckCardDetail, SubSceneManager.Instance.currentSSType);

				// ToJsonString wrote the HeartBeat file with no spaces, so the plain text replace
				// finds "enable_flag":2 and turns 10021's flag to 1.
				client.Api("HeartBeat", File.ReadAllText(Path.Combine(client.Server.DataFolder, "api", "HeartBeat.json")).Replace("\"enable_flag\":2", "\"enable_flag\":1"));
				dialog.OnClickUseLadon();
				dialog.transform.Find("confirmButton").SendMessage("OnClick");
				Assert.Equal(10021, Convert.ToInt32(Request(client, "ReleaseChampion").Map["mid"]));
				Assert.True(Reach(client, SSType.DeckChooseAspiroi));
				// Spending the heart sends ReleaseChampion, returns to the champion list and
				// leaves 10021 unlocked.
				Assert.Equal(1, ApplicationModel.Instance.GetChampion(10021).enable_flag);
			}
		}

		[Fact]
		public void AtTheDeckLimitANewDeckAsksForASlotWhosePurchaseStaysUnpaid()
		{
			using (var client = new Client()) {
				WriteData(client);
				ToDeckList(client);
				Scene<DeckSelectForEditSubScene>().OnClickNewDeck();
				DialogLackDeckLimit dialog = UnityEngine.Object.FindObjectOfType<DialogLackDeckLimit>();
				// Three decks at a limit of 3 bring up the slot dialog, which offers a limit of 4.
				Assert.Equal("3 -> 4", dialog.ItemNumLabel.text);
				// The yes button's onClick delegates are run directly instead of through a touch.
				EventDelegate.Execute(dialog.yesButton.onClick);
				Assert.Equal("deck.slot", Request(client, "BuyItem").Map["productId"]);
				client.Run(1);
				// With the purchase unpaid, the limit stays at 3 and the deck list stays current.
				Assert.Equal(3, ApplicationModel.Instance.userInfo.maxDeckNum);
				Assert.Equal(SSType.DeckSelectForEdit, SubSceneManager.Instance.currentSSType);
			}
		}

		[Fact]
		public void TheEditorTakesAtMostTwoCopiesThirtyCardsAndWhatIsOwned()
		{
			using (var client = new Client()) {
				WriteData(client);
				ToDeckList(client);
				EditOrderDeck(client);
				Release(GridCard(1101));
				// Deck 2 already has two 1101, so a third copy is refused even though three are
				// owned.
				Assert.Equal(29, Editor.GetCardNum());
				Scene<DeckEditSubScene>().OnClickRight();
				client.Run(1);
				Release(GridCard(1116));
				client.Run(0.3f);
				Assert.Equal(30, Editor.GetCardNum());
				Release(GridCard(1115));
				client.Run(0.3f);
				// At 30 cards 1115 is refused.
				Assert.Equal(30, Editor.GetCardNum());

				client.Run(0.5f);
				DrawnCard gem = Editor.gemCase.GetInDeckGemListByMid(1101)[0];
				gem.SendMessage("OnPress");
				gem.SendMessage("OnRelease");
				client.Run(0.8f);
				// Tapping one of 1101's in-deck gems takes a copy out, leaving one.
				Assert.Equal(1, Editor.InDeckCardNum(1101));
				Release(GridCard(1116));
				client.Run(0.3f);
				// Only one 1116 is owned and it is already in the deck, so the count stays at 29.
				Assert.Equal(29, Editor.GetCardNum());
				Release(GridCard(1115));
				Assert.Equal("30/30", Editor.cardNumLabel.text);
			}
		}

		[Fact]
		public void ADeckIsSavedOnlyWithThirtyCardsAndOnlyWhenChanged()
		{
			using (var client = new Client()) {
				WriteData(client);
				ToDeckList(client);
				EditOrderDeck(client);
				Scene<DeckEditSubScene>().OnClickBack();
				// A 29-card deck is not saved on the way back: the dialog is confirmed, and the
				// test's final check finds no DeckEdit request.
				PressDialog("OK");
				Assert.True(Reach(client, SSType.DeckSelectForEdit));
				client.Run(1);
				Tap(Deck(3));
				Assert.True(Reach(client, SSType.DeckEdit));
				client.Run(1);
				Scene<DeckEditSubScene>().OnClickBack();
				Assert.True(Reach(client, SSType.DeckSelectForEdit));
				// Full opens and closes unchanged, so no DeckEdit request was ever sent.
				lock (client.Server.Requests) Assert.DoesNotContain(client.Server.Requests, r => r.Name == "DeckEdit");
			}
		}

		[Fact]
		public void ACardsDetailAddsItToTheDeckAndADeckGemsDetailRemovesIt()
		{
			using (var client = new Client()) {
				WriteData(client);
				ToDeckList(client);
				EditOrderDeck(client);
				Scene<DeckEditSubScene>().OnClickRight();
				client.Run(1);
				DeckCardDetailSubScene detail = Hold(client, GridCard(1115));
				Assert.True(detail.addBtn.gameObject.activeSelf && !detail.removeBtn.gameObject.activeSelf);
				// Opening the card detail creates no battle stage.
				Assert.Null(UnityEngine.Object.FindObjectOfType<BattleStage>());
				detail.OnAddClick();
				Assert.True(Reach(client, SSType.DeckEdit));
				Assert.Equal(2, Editor.InDeckCardNum(1115));

				// A gem is a card already in the deck, so its detail offers remove instead of add.
				detail = Hold(client, Editor.gemCase.GetInDeckGemListByMid(1112)[0]);
				Assert.True(detail.removeBtn.gameObject.activeSelf && !detail.addBtn.gameObject.activeSelf);
				detail.OnRemoveClick();
				Assert.True(Reach(client, SSType.DeckEdit));
				Assert.Equal(1, Editor.InDeckCardNum(1112));
				Assert.Equal("29/30", Editor.cardNumLabel.text);
			}
		}

		[Fact]
		public void TheFilterMatchesTheWordLiterallyAndStatsOnlyOnCreatures()
		{
			using (var client = new Client()) {
				WriteData(client);
				ToDeckList(client);
				HeaderController.Instance.OnClickDeckModeChange();
				Assert.True(Reach(client, SSType.CardCollection));
				client.Run(1);
				Editor.factionCase.ClickFaction(Editor.factionCase.plateList[0]);
				Func<string, object, int[]> filter = (key, value) => {
					// Each call replaces the whole condition with one key and goes back to page 0,
					// so each result is a first page.
					Editor.SetSearchCondition(new Dictionary<string, List<object>> { { key, new List<object> { value } } });
					Editor.collectionGrid.currentPage = 0;
					return Shown();
				};
				// Only "Sage (Old)" contains "(old)": the parentheses are matched as plain
				// characters.
				Assert.Equal(new[] { 1115 }, filter("SearchText", "(old)"));
				// Power 1 keeps creatures 1101, 1105 and 1109 but drops 1103 and 1107 (power 3);
				// the champion and the sorceries 1102, 1104, 1106 and 1108 stay, since stats are
				// checked only on creatures.
				Assert.Equal(new[] { 10011, 1101, 1102, 1104, 1105, 1106, 1108, 1109 }, filter(typeof(Atk).ToString(), Atk.Atk1));
				// The creatures are the odd mids up to 1115; the champion is left out.
				Assert.Equal(new[] { 1101, 1103, 1105, 1107, 1109, 1111, 1113, 1115 }, filter(typeof(CardType).ToString(), CardType.Creature));
			}
		}

		[Fact]
		public void TheDustPanelGetsAndSellsACardButSellsNoneOfACardNotOwned()
		{
			using (var client = new Client()) {
				WriteData(client);
				ToDeckList(client);
				DustInfo dust = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("DustInfo"))).GetComponent<DustInfo>();
				// One short frame lets the new panel start before it is used.
				client.Run(0.1f);
				dust.MakeNewInfo(LocalMasterManager.Instance.GetCard(1117));
				dust.IncreaseDust();
				// 1117 is not owned, so selling it brings up no dialog.
				Assert.Null(UnityEngine.Object.FindObjectOfType<DialogTwoButton>());

				dust.MakeNewInfo(ApplicationModel.Instance.GetCard(1116));
				dust.IncreaseDust();
				PressDialog("OK");
				StandInServer.Call sell = Request(client, "Craft");
				Assert.Equal(new[] { 1116, 2 }, new[] { Convert.ToInt32(sell.Map["mid"]), Convert.ToInt32(sell.Map["craftType"]) });
				// The only 1116 is sold with craftType 2 and leaves the player's cards.
				Assert.Null(ApplicationModel.Instance.GetCard(1116));

				dust.MakeNewInfo(LocalMasterManager.Instance.GetCard(1117));
				dust.DecreaseDust();
				PressDialog("OK");
				// Getting 1117 is the second Craft request and uses craftType 1; afterwards one
				// 1117 is owned.
				Assert.Equal(1, Convert.ToInt32(Request(client, "Craft", 2).Map["craftType"]));
				Assert.Equal(1, ApplicationModel.Instance.GetCard(1117).num);
			}
		}

		[Fact]
		public void TheChampionListStartsANewDeckWithTheChampionChosenInItsDialog()
		{
			using (var client = new Client()) {
				WriteData(client);
				ToDeckList(client);
				Editor.InitForNewDeck();
				// InitForNewDeck prepares a new deck before the champion list is opened directly.
				SubSceneManager.Instance.ChangeSubScene(SSType.ChampionList);
				Assert.True(Reach(client, SSType.ChampionList));
				ChampionChoose[] choices = Scene<ChampionListSubScene>().grid.GetComponentsInChildren<ChampionChoose>();
				// The list shows all three champions, including the locked one.
				Assert.Equal(new[] { 10001, 10011, 10021 }, choices.Select(c => c.championInfo.championMid).ToArray());
				choices[1].SendMessage("OnClick");
				DialogChampion dialog = UnityEngine.Object.FindObjectOfType<DialogChampion>();
				Assert.Equal("Order Champion", dialog.championName.text);
				dialog.transform.Find("Choose").SendMessage("OnClick");
				Assert.Equal(10011, Editor.currentDeckInfo.championMid);
				// Choosing the champion starts the new deck under the default name and then
				// returns to the deck list.
				Assert.Equal("New CABAL", Editor.currentDeckInfo.deckName);
				Assert.True(Reach(client, SSType.DeckSelectForEdit));
			}
		}
	}
}
