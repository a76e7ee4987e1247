/*
 * Drives the shop sub scenes from the main menu: counting owned packs and gems, listing sale
 * items, buying packs with money or coins, opening packs and revealing their cards. It also covers
 * stamina recovery and the footer's heart purchase. Answer rewrites the GameStart and HeartBeat
 * answers with JsonNode, so each test sets its own items and sale items before StartToMainMenu.
 * Reach waits for a sub scene to settle and returns its component, and Calls reads the recorded
 * requests under a lock. Store purchases are completed through GoogleIABManager's test hook, and
 * the server's BuyItem answer decides whether anything is granted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using GameServer;
using Prime31;
using UnityEngine;
using Xunit;

namespace Zallezo.Tests
{
	public class ShopTests
	{
		/// <summary>
		/// Six of item type 2, id 1, named Fire Pack, used as the owned packs.
		/// </summary>
		const string Packs = "{\"type\": 2, \"id\": 1, \"num\": 6, \"name\": \"Fire Pack\"}";
		const string Gems = "{\"type\": 1, \"id\": 1, \"num\": 4, \"name\": \"Gem\"}";
		/// <summary>
		/// Two sale items for the same pack, 1 and 5 at a time. Other tests splice entries into
		/// this text with Substring(1) and Replace("}]", ...), so its leading "[" and closing "}]"
		/// must stay.
		/// </summary>
		const string SellPacks = "[{\"productId\": \"pack_1\", \"name\": \"Fire Pack\", \"objectType\": 2, \"objectId\": 1, \"objectNum\": 1},"
			+ " {\"productId\": \"pack_5\", \"name\": \"Fire Pack\", \"objectType\": 2, \"objectId\": 1, \"objectNum\": 5}]";
		/// <summary>
		/// Card 102 as a new card with a pack count of 5, used as the answer to ReceiveCard and
		/// PackOpen.
		/// </summary>
		const string NewCard = "{\"cardInfoList\": [{\"mid\": 102, \"num\": 1, \"newFlag\": 1}], \"packnum\": 5}";

		/// <summary>The server's GameStart (and HeartBeat) with these items and sale items; with replace, more GameStart text swapped.</summary>
		static void Answer(Client client, string items, string sellItems, params string[] replace)
		{
			string gameStart = File.ReadAllText(Path.Combine(client.Server.DataFolder, "api", "GameStart.json"));
			// replace is read in pairs: the text to find, then its replacement, so it must hold an
			// even number of strings.
			for (int i = 0; i < replace.Length; i += 2) {
				gameStart = gameStart.Replace(replace[i], replace[i + 1]);
			}
			client.Api("GameStart", With(gameStart, items, sellItems));
			// HeartBeat gets the same items but null sale items, so its shipped sellItemList is
			// left as it is.
			client.Api("HeartBeat", With(File.ReadAllText(Path.Combine(client.Server.DataFolder, "api", "HeartBeat.json")), items, null));
		}

		/// <summary>The answer with these items (and sale items) in place of the shipped ones.</summary>
		internal static string With(string json, string items, string sellItems)
		{
			JsonNode answer = JsonNode.Parse(json);
			// items is a comma-separated list of objects that is wrapped in brackets here, so an
			// empty string gives an empty array.
			answer["itemInfoList"] = JsonNode.Parse("[" + items + "]");
			if (sellItems != null) {
				answer["sellItemList"] = JsonNode.Parse(sellItems);
			}
			return answer.ToJsonString();
		}

		static T Reach<T>(Client client, SSType type) where T : SubScene
		{
			// All three conditions must hold; the extra second lets the sub scene finish entering
			// before the caller clicks anything.
			Assert.True(client.RunUntil(() => SubSceneManager.Instance.currentSSType == type && !InputMask.enabled && SubSceneManager.Instance.currentSubScene != null), type + " was not reached");
			client.Run(1f);
			return SubSceneManager.Instance.currentSubScene.GetComponent<T>();
		}

		static ShopSubScene Shop(Client client)
		{
			MainMenuSubScene menu = SubSceneManager.Instance.currentSubScene.GetComponent<MainMenuSubScene>();
			menu.onClickGoShop();
			return Reach<ShopSubScene>(client, SSType.Shop);
		}

		static List<StandInServer.Call> Calls(Client client, string name)
		{
			// FindAll builds a new list, so the caller can use it after the lock is released.
			lock (client.Server.Requests) {
				return client.Server.Requests.FindAll(c => c.Name == name);
			}
		}

		/// <summary>
		/// True once at least count calls of that name have been recorded.
		/// </summary>
		static bool Called(Client client, string name, int count = 1)
		{
			return Calls(client, name).Count >= count;
		}

		static CardPackBase[] PacksListed(PackListPanel panel)
		{
			return panel.grid.GetComponentsInChildren<CardPackBase>();
		}

		[Fact]
		public void TheShopCountsOwnedPacksAndGemsAndLeadsToPackBuyingAndGemReceiving()
		{
			using (var client = new Client()) {
				// Six Fire Packs and one Ice Pack give the badge 6 + 1 = 7; the Gem entry gives
				// the gem badge 4.
				Answer(client, Packs + ", {\"type\": 2, \"id\": 2, \"num\": 1, \"name\": \"Ice Pack\"}, " + Gems, "[]");
				client.Api("ReceiveCard", NewCard);
				client.StartToMainMenu();

				ShopSubScene shop = Shop(client);
				Assert.Equal(7, shop.wgt.openPackNumBadge.num);
				Assert.Equal(4, shop.wgt.gemNumBadge.num);
				Assert.True(shop.wgt.openPackButton.isEnabled);

				shop.OnClickChoosePack();
				ChoosePackSubScene choose = Reach<ChoosePackSubScene>(client, SSType.ChoosePack);
				choose.OnClickBack();
				shop = Reach<ShopSubScene>(client, SSType.Shop);

				shop.onClickGoGemGet();
				ShopGetGemSubScene reveal = Reach<ShopGetGemSubScene>(client, SSType.ShopGetGem);
				Assert.True(Called(client, "ReceiveCard"));
				Assert.Equal(4, ApplicationModel.Instance.GetCard(102).num);

				// The shopkeeper throws the gems: the card got shows with its art, its creature with its model, then OK goes back.
				ShopAnimationController body = SubSceneManager.Instance.main.widgets.shop.GetComponent<ShopAnimationController>();
				DrawnCard3D card = (DrawnCard3D)body.selectCardPanel.commonCardList.Single().drawnCard;
				// The card is checked only after it has been offered, so that its art and its
				// creature's model are loaded.
				Assert.True(client.RunUntil(() => card.isSelectParticle), "the cards were not offered");
				Assert.True(card.gameObject.activeInHierarchy);
				Assert.Equal("card_102", card.widgets.rendImage.material.mainTexture.name);
				Assert.NotNull(body.cardDetail3d.creature.renderer);
				client.Run(1.5f);
				reveal.OnCloseBtnClick();
				Reach<ShopSubScene>(client, SSType.Shop).OnClickBack();
				Reach<MainMenuSubScene>(client, SSType.MainMenu);
				client.Run(2f);
				Assert.Empty(client.Server.ErrorReports);
			}
		}

		[Fact]
		public void BuyingAPackWithMoneyAsksTheServerThenTheStoreWhichRefusesSoNothingIsGranted()
		{
			using (var client = new Client()) {
				// No owned items, and only the two Fire Pack sale items.
				Answer(client, "", SellPacks);
				client.StartToMainMenu();
				Shop(client).OnClickChoosePack();
				ChoosePackSubScene choose = Reach<ChoosePackSubScene>(client, SSType.ChoosePack);

				// One series only: its quantities are listed at once, fewest first.
				CardPackBase[] packs = PacksListed(choose.packListPanel);
				Assert.Equal(new[] { "pack_1", "pack_5" }, packs.Select(p => p.sellItemInfo.productId).ToArray());
				// packs[1] is pack_5, the five-pack.
				packs[1].SendMessage("OnClick");
				Assert.True(client.RunUntil(() => Called(client, "BuyItem") && !InputMask.enabled));
				client.Run(1f);

				var request = Calls(client, "BuyItem").Single().Map;
				Assert.Equal("pack_5", request["productId"]);
				Assert.Equal(2, Convert.ToInt32(request["payType"]));
				Assert.Equal(1, Convert.ToInt32(request["payFlag"]));
				// This first BuyItem goes out before the store is asked, so it has no purchase
				// data yet.
				Assert.Equal("", request["responseData"]);
				// The store refuses, so no pack is opened, no item is added and the client stays
				// on ChoosePack.
				Assert.False(Called(client, "PackOpen"));
				Assert.Empty(ApplicationModel.Instance.itemInfoList);
				Assert.Equal(SSType.ChoosePack, SubSceneManager.Instance.currentSSType);
			}
		}

		[Fact]
		public void BackFromASeriesQuantitiesListsTheSeriesAgainAndASecondBackLeavesForTheShop()
		{
			using (var client = new Client()) {
				// An Ice Pack sale item is added, making two series: the list first shows one
				// entry per series, and clicking the first shows that series' quantities.
				Answer(client, "", SellPacks.Replace("}]", "}, {\"productId\": \"ice_1\", \"name\": \"Ice Pack\", \"objectType\": 2, \"objectId\": 2, \"objectNum\": 1}]"));
				client.StartToMainMenu();
				Shop(client).OnClickChoosePack();
				ChoosePackSubScene choose = Reach<ChoosePackSubScene>(client, SSType.ChoosePack);
				PacksListed(choose.packListPanel)[0].SendMessage("OnClick");
				client.Run(1f);
				Assert.Equal(new[] { "pack_1", "pack_5" }, PacksListed(choose.packListPanel).Select(p => p.sellItemInfo.productId).ToArray());
				choose.OnClickBack();
				client.Run(1f);
				Assert.Equal(new[] { "pack_1", "ice_1" }, PacksListed(choose.packListPanel).Select(p => p.sellItemInfo.productId).ToArray());
				choose.OnClickBack();
				Reach<ShopSubScene>(client, SSType.Shop);
			}
		}

		[Fact]
		public void AStorePurchaseIsVerifiedByTheServerAndConsumedOnlyWhenItAccepts()
		{
			// consumed collects the messages of consumePurchaseFailedEvent, whose text names the
			// product when a consume is attempted. The event is static, so the handler is removed
			// in finally.
			var consumed = new List<string>();
			Action<string> onConsume = error => consumed.Add(error);
			try {
				using (var client = new Client()) {
					GoogleIABManager.consumePurchaseFailedEvent += onConsume;
					Answer(client, "", SellPacks);
					client.Api("PackOpen", NewCard);
					client.StartToMainMenu();
					Shop(client).OnClickChoosePack();
					PacksListed(Reach<ChoosePackSubScene>(client, SSType.ChoosePack).packListPanel)[1].SendMessage("OnClick");
					Assert.True(client.RunUntil(() => Called(client, "BuyItem") && !InputMask.enabled));

					// The server refuses the purchase data: nothing is consumed or granted.
					client.Api("BuyItem", "{\"result\": 1}");
					GoogleIABManager.TestOnlyCompletePurchase("{\"orderId\": \"A\"}", "sig-A");
					Assert.True(client.RunUntil(() => Called(client, "BuyItem", 2)));
					client.Run(1f);
					// Entry [1] is the verifying call; entry [0] is the request made before the
					// store was asked.
					var verify = Calls(client, "BuyItem")[1].Map;
					Assert.Equal("{\"orderId\": \"A\"}", verify["responseData"]);
					Assert.Equal("sig-A", verify["signature"]);
					Assert.Equal("pack_5", verify["productId"]);
					Assert.Equal(1, Convert.ToInt32(verify["payFlag"]));
					Assert.Empty(consumed);
					Assert.Empty(ApplicationModel.Instance.itemInfoList);

					// It accepts: the purchase is consumed, the items replaced and the bought packs opened.
					client.Api("BuyItem", "{\"itemInfoList\": [{\"type\": 2, \"id\": 1, \"num\": 5, \"name\": \"Fire Pack\"}]}");
					GoogleIABManager.TestOnlyCompletePurchase("{\"orderId\": \"B\"}", "sig-B");
					Assert.True(client.RunUntil(() => Called(client, "PackOpen")));
					// The accepted answer replaces the items, so item type 2 now counts 5.
					Assert.Equal(5, ApplicationModel.Instance.GetItemNum(2));
					client.Run(1f);
					Assert.Contains(Calls(client, "BuyItem"), c => "sig-B".Equals(c.Map["signature"]));
					Assert.Contains(consumed, e => e.Contains("pack_5"));
					var open = Calls(client, "PackOpen").Single().Map;
					// The bought pack's id and its quantity of 5 go into PackOpen.
					Assert.Equal(1, Convert.ToInt32(open["packId"]));
					Assert.Equal(5, Convert.ToInt32(open["packNum"]));
				}
			} finally {
				GoogleIABManager.consumePurchaseFailedEvent -= onConsume;
			}
		}

		[Fact]
		public void AnUnconsumedPurchaseIsSentAgainAtLogin()
		{
			using (var client = new Client()) {
				Answer(client, "", SellPacks);
				// The splash is loaded directly, so the awaiting purchase can be handed over
				// before the login runs.
				StandIn.LoadSceneNow(StandInPlayer.Scenes.Splash);
				Assert.True(client.RunUntil(() => StoreManager.InstanceNotChecked != null));
				var owned = new GooglePurchase { productId = "pack_1", purchaseState = GooglePurchase.GooglePurchaseState.Purchased, originalJson = "{\"orderId\": \"C\"}", signature = "sig-C" };
				StoreManager.Instance.ProductPurchaseAwaitingConfirmationEvent(new CommonPurchaseData(owned));
				Assert.True(client.RunUntil(() => SubSceneManager.InstanceNotChecked != null && SubSceneManager.Instance.currentSSType == SSType.MainMenu));

				var retry = Calls(client, "BuyItem").Single().Map;
				Assert.Equal("{\"orderId\": \"C\"}", retry["responseData"]);
				Assert.Equal("sig-C", retry["signature"]);
				Assert.Equal("pack_1", retry["productId"]);
				Assert.Equal(2, Convert.ToInt32(retry["payType"]));
				// The unconsumed purchase is sent again only after GameStart, that is, once the
				// login has finished.
				Assert.True(client.Server.ApiCalls.IndexOf("BuyItem") > client.Server.ApiCalls.IndexOf("GameStart"));
			}
		}

		[Fact]
		public void BuyingPacksWithCoinsStoresTheServersPackCount()
		{
			using (var client = new Client()) {
				// The server's answer sets the user's pack count to 4, which the client must store
				// as it is.
				client.Api("BuyPack", "{\"packnum\": 4}");
				client.StartToMainMenu();
				Shop(client).OnClickPlus();
				ShopCoinSubScene coin = Reach<ShopCoinSubScene>(client, SSType.ShopCoin);
				coin.grid.GetComponentInChildren<UIButton>().SendMessage("OnClick");
				Assert.True(client.RunUntil(() => ApplicationModel.Instance.userInfo.packnum == 4));

				var request = Calls(client, "BuyPack").Single().Map;
				Assert.Equal(99, Convert.ToInt32(request["type"]));
				Assert.Equal(1, Convert.ToInt32(request["buyuid"]));
				// payId must be exactly 18 digits.
				Assert.Matches("^[0-9]{18}$", (string)request["payId"]);
				DialogBelt belt = UnityEngine.Object.FindObjectOfType<DialogBelt>();
				// The belt shown after the purchase is closed so that the shop can take input
				// again.
				belt.transform.Find("ButtonCenter").SendMessage("OnClick");
				// Back in the shop, then out of it (its closing tween runs 1.5 s after it goes).
				Reach<ShopSubScene>(client, SSType.Shop).OnClickBack();
				Reach<MainMenuSubScene>(client, SSType.MainMenu);
				client.Run(2f);
			}
		}

		[Fact]
		public void OpeningOwnedPacksAsksTheServerAndShowsTheCardsGot()
		{
			using (var client = new Client()) {
				Answer(client, Packs, "[]");
				client.Api("PackOpen", "{\"cardInfoList\": [{\"mid\": 102, \"num\": 1, \"newFlag\": 1}, {\"mid\": 103, \"num\": 1, \"newFlag\": 0}]}");
				// Card 102 is rare.
				string master = Path.Combine(client.Server.DataFolder, "files", "master", "m_card.csv");
				// The row is replaced only if the shipped text matches exactly; otherwise the file
				// stays unchanged and the rare reveal sound is never played.
				File.WriteAllText(master, File.ReadAllText(master).Replace("102,Field Scout,,,c102,0,1,", "102,Field Scout,,,c102,0,2,"));
				client.StartToMainMenu();
				var played = new List<string>();
				// Every log line is collected, since each sound that plays is logged as "Play SE:"
				// followed by its name.
				Application.RegisterLogCallback((text, stack, type) => played.Add(text));
				Shop(client).OnClickChooseOpenPack();
				ChooseOpenPackSubScene choose = Reach<ChooseOpenPackSubScene>(client, SSType.ChooseOpenPack);

				// Six owned: one or five may be opened, not ten.
				CardPackBase[] packs = PacksListed(choose.packListPanel);
				Assert.Equal(new[] { 1, 5 }, packs.Select(p => p.sellItemInfo.objectNum).ToArray());
				packs[0].SendMessage("OnClick");
				ShopGetGemSubScene reveal = Reach<ShopGetGemSubScene>(client, SSType.ShopGetGem);

				var request = Calls(client, "PackOpen").Single().Map;
				Assert.Equal(1, Convert.ToInt32(request["packId"]));
				Assert.Equal(1, Convert.ToInt32(request["packNum"]));
				Assert.Equal(4, ApplicationModel.Instance.GetCard(102).num);

				// One pack's cards come face down; each is turned by a touch, and when all are, OK goes back to the shop.
				SelectCardPanel panel = SubSceneManager.Instance.main.widgets.shop.GetComponent<ShopAnimationController>().selectCardPanel;
				// The ids are sorted before comparing, because the order in which the panel lays
				// the cards out is not under test.
				Assert.Equal(new[] { 103, 102 }, panel.commonCardList.Select(c => c.drawnCard.cardInfo.mid).OrderByDescending(m => m).ToArray());
				Assert.True(client.RunUntil(() => panel.openPackEventFlag), "the cards were not laid out");
				foreach (DrawnCard card in panel.drawnList) {
					// 180 degrees on y means the card is face down; one touch must turn it to 0.
					Assert.Equal(180f, card.transform.localEulerAngles.y, 3);
					card.SendMessage("OnClick");
					Assert.Equal(0f, card.transform.localEulerAngles.y);
				}
				// Each card's slot plays its rarity's reveal and sound.
				client.Run(0.5f);
				Assert.Contains("Play SE:GLA16_Shop_RevealGem_Rare", played);
				Assert.Contains("Play SE:GLA07_Deck_Click", played);
				Assert.True(client.RunUntil(() => panel.drawnList[0].isSelectParticle), "the cards were not offered");
				client.Run(1.5f);
				reveal.OnCloseBtnClick();
				Reach<ShopSubScene>(client, SSType.Shop);
				Assert.Empty(client.Server.ErrorReports);
			}
		}

		[Fact]
		public void StaminaRecoversOnePointWhenTheTimerRunsOut()
		{
			using (var client = new Client()) {
				// Stamina 3 with 100 s left on the timer. After 40.5 s the label shows 00:59,
				// since 100 - 40.5 = 59.5. After 60 more seconds the point is recovered, giving
				// 4/5 and a bar at 4 / 5 = 0.8, and the next timer shows 29:59.
				Answer(client, "", "[]", "\"stamina\": 5", "\"stamina\": 3", "\"staminaRecoverTime\": 0", "\"staminaRecoverTime\": 100");
				client.StartToMainMenu();
				InsightController insight = FooterController.Instance.insight;
				// FooterUpdate is called by hand so that the footer reads the new stamina values
				// before the clock runs.
				FooterController.Instance.FooterUpdate();
				client.Run(40.5f);
				Assert.Equal("3/5", insight.staminaLabel.text);
				Assert.Equal("00:59", insight.staminaRecoveryTimeLabel.text);
				client.Run(60f);
				Assert.Equal("4/5", insight.staminaLabel.text);
				Assert.Equal("29:59", insight.staminaRecoveryTimeLabel.text);
				Assert.Equal(0.8f, insight.progressBar.value, 3);
			}
		}

		[Fact]
		public void BuyingLadonHeartsListsTheirSaleItemsAndTheStoreRefuses()
		{
			using (var client = new Client()) {
				Answer(client, "{\"type\": 6, \"id\": 1, \"num\": 2, \"name\": \"Ladon Heart\"}, {\"type\": 8, \"id\": 1, \"num\": 3, \"name\": \"Insight\"}",
					"[{\"productId\": \"ladon_3\", \"name\": \"3 Hearts\", \"objectType\": 6, \"objectId\": 1, \"objectNum\": 3}, " + SellPacks.Substring(1));
				client.StartToMainMenu();
				LadonHeartController ladon = FooterController.Instance.ladonHeart;
				Assert.Equal("2", ladon.ladonHeartNum.text);
				Assert.Equal("3", FooterController.Instance.itemInsight.itemInsightNum.text);

				ladon.OnClickPurchaseBtn();
				DialogItemPurchase dialog = UnityEngine.Object.FindObjectOfType<DialogItemPurchase>();
				ItemPurchaseOperation[] items = dialog.grid.GetComponentsInChildren<ItemPurchaseOperation>();
				Assert.Equal(new[] { "ladon_3" }, items.Select(i => i.productId).ToArray());
				items[0].SendMessage("OnClick");
				Assert.True(dialog.confirmButton.isEnabled);
				dialog.OnClosingCheck();
				// The dialog closes after asking the server; the store then refuses, so the heart
				// count stays at 2.
				Assert.True(client.RunUntil(() => Called(client, "BuyItem") && !dialog));
				Assert.Equal("ladon_3", Calls(client, "BuyItem").Single().Map["productId"]);
				Assert.Equal(2, ApplicationModel.Instance.GetItemNum(6));

				int used = 0;
				// The lack-stamina dialog shows the Insight count going from 3 to 2, and its yes
				// button calls the first callback once.
				DialogLackStamina.Create(() => used++, () => { });
				DialogLackStamina lack = UnityEngine.Object.FindObjectOfType<DialogLackStamina>();
				Assert.Equal("3 -> 2", lack.ItemNumLabel.text);
				lack.yesButton.SendMessage("OnClick");
				Assert.Equal(1, used);
			}
		}
	}
}
