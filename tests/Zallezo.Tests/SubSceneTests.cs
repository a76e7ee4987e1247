/*
 * Checks how SubSceneManager switches screens. Repeated requests are dropped, and overlays such as
 * Config keep the screen below alive until a non-overlay change releases both. The footer shows
 * gauges according to the screen. Each test starts a client at the main menu, moves with
 * MenuTests.Go and then inspects the live scene objects. Checks like menu != null use Unity's
 * overloaded comparison, so they test whether the object has been destroyed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Zallezo.Tests
{
	/// <summary>The rules of SubSceneManager's screen stack and the footer it drives.</summary>
	public class SubSceneTests
	{
		static GameObject Current()
		{
			// Returns the GameObject of the sub-scene the manager holds as current.
			return SubSceneManager.Instance.currentSubScene;
		}

		[Fact]
		public void ARepeatRequestForTheCurrentOrNextSubSceneIsIgnored()
		{
			using (var client = new Client()) {
				client.Api("QuestList", "{\"recommendQuestList\":[],\"basicQuestList\":[],\"eventQuestList\":[]}");
				client.StartToMainMenu();
				MainMenuSubScene menu = Current().GetComponent<MainMenuSubScene>();

				// Asking for the screen already shown must not raise the input mask.
				SubSceneManager.Instance.ChangeSubScene(SSType.MainMenu);
				Assert.False(InputMask.enabled);
				menu.OnClickQuest();
				// The second click comes while QuestList is already the next screen, so it is
				// expected to be dropped.
				menu.OnClickQuest();
				// The action is empty because the clicks above already asked for QuestList.
				MenuTests.Go<QuestListSubScene>(client, () => { }, SSType.QuestList);
				client.Run(1);

				Assert.Single(Object.FindObjectsOfType<QuestListSubScene>());
				// One screen instance and one QuestList call show that the repeated click did
				// nothing.
				Assert.Single(client.Server.ApiCalls, a => a == "QuestList");
				Assert.True(menu != null);
			}
		}

		[Fact]
		public void AnOverlayKeepsTheScreenBeneathUntilANonOverlayChange()
		{
			using (var client = new Client()) {
				client.StartToMainMenu();
				MainMenuSubScene menu = Current().GetComponent<MainMenuSubScene>();

				ConfigSubScene config = MenuTests.Go<ConfigSubScene>(client, menu.onClickConfig, SSType.Config);
				// Config is an overlay, so the menu below must still exist and stay active.
				Assert.True(menu != null && menu.gameObject.activeSelf);
				MenuTests.Go<MainMenuSubScene>(client, config.OnClickMenuBtn, SSType.MainMenu);
				Assert.Same(menu.gameObject, Current());
				// Going back to MainMenu reuses the kept menu and destroys the overlay.
				Assert.True(config == null);
				Assert.Equal("MENU", SubSceneTitleManager.Instance.widgets.normalLabel.text);

				config = MenuTests.Go<ConfigSubScene>(client, menu.onClickConfig, SSType.Config);
				// PlayMenu is not an overlay, so this change must release both the kept menu and
				// the config overlay.
				MenuTests.Go<SubScene>(client, () => SubSceneManager.Instance.ChangeSubScene(SSType.PlayMenu), SSType.PlayMenu);
				Assert.True(menu == null && config == null, "the stacked menu was not released");
			}
		}

		[Fact]
		public void ACoverCallbackForTheStateTheBoxIsInRunsOnceNotAgainWhenTheMoveEnds()
		{
			using (var client = new Client()) {
				client.StartToMainMenu();
				int calls = 0;
				BoxController.Instance.ChangeCover(BoxState.shop, () => { });
				// The box is already set to shop, so this callback is expected to run at once and
				// only once.
				BoxController.Instance.ChangeCover(BoxState.shop, () => calls++);
				Assert.Equal(1, calls);
				client.Run(1);
				// After a frame, the finished move must not call it a second time.
				Assert.Equal(1, calls);
			}
		}

		[Fact]
		public void TheFooterShowsTheContentsListedForTheSubSceneButAnOverlayKeepsThem()
		{
			using (var client = new Client()) {
				client.StartToMainMenu();
				FooterController footer = FooterController.Instance;
				// A panel 400 wide gives fixed numbers for the layout checks.
				footer.contentsPanel.SetRect(0, 0, 400, 100);
				UIWidget[] gauges = { footer.insight.GetComponent<UIWidget>(), footer.itemInsight.GetComponent<UIWidget>(), footer.rating.GetComponent<UIWidget>() };

				MenuTests.Go<SubScene>(client, Current().GetComponent<MainMenuSubScene>().onClickGoPlay, SSType.PlayMenu);
				// Laid out leftward from the panel's centre, each a widget's width left of the previous.
				Assert.Equal(new[] { 1f, 1f, 0f }, gauges.Select(g => g.alpha));
				// The second gauge sits 120 left of the first, at 80 against 200, and the hidden
				// rating gauge has alpha 0.
				Assert.Equal(new[] { 200f, 80f }, new[] { gauges[0].transform.localPosition.x, gauges[1].transform.localPosition.x });
				Assert.Equal(310, footer.bgWidget.width);

				MenuTests.Go<MainMenuSubScene>(client, () => SubSceneManager.Instance.ChangeSubScene(SSType.MainMenu), SSType.MainMenu);
				MenuTests.Go<ConfigSubScene>(client, Current().GetComponent<MainMenuSubScene>().onClickConfig, SSType.Config);
				Assert.Equal(new[] { 1f, 1f, 1f }, gauges.Select(g => g.alpha));
				// With all three gauges shown, the rating gauge lands at -40, one more step of 120
				// left of 80.
				Assert.Equal(-40f, gauges[2].transform.localPosition.x);
			}
		}
	}
}
