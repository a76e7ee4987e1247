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
			return SubSceneManager.Instance.currentSubScene;
		}

		[Fact]
		public void ARepeatRequestForTheCurrentOrNextSubSceneIsIgnored()
		{
			using (var client = new Client()) {
				client.Api("QuestList", "{\"recommendQuestList\":[],\"basicQuestList\":[],\"eventQuestList\":[]}");
				client.StartToMainMenu();
				MainMenuSubScene menu = Current().GetComponent<MainMenuSubScene>();

				SubSceneManager.Instance.ChangeSubScene(SSType.MainMenu);
				Assert.False(InputMask.enabled);
				menu.OnClickQuest();
				menu.OnClickQuest();
				MenuTests.Go<QuestListSubScene>(client, () => { }, SSType.QuestList);
				client.Run(1);

				Assert.Single(Object.FindObjectsOfType<QuestListSubScene>());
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
				menu.title = "MENU";

				ConfigSubScene config = MenuTests.Go<ConfigSubScene>(client, menu.onClickConfig, SSType.Config);
				Assert.True(menu != null && menu.gameObject.activeSelf);
				MenuTests.Go<MainMenuSubScene>(client, config.OnClickMenuBtn, SSType.MainMenu);
				Assert.Same(menu.gameObject, Current());
				Assert.True(config == null);
				Assert.Equal("MENU", SubSceneTitleManager.Instance.widgets.normalLabel.text);

				config = MenuTests.Go<ConfigSubScene>(client, menu.onClickConfig, SSType.Config);
				MenuTests.Go<SubScene>(client, () => SubSceneManager.Instance.ChangeSubScene(SSType.PlayMenu), SSType.PlayMenu);
				Assert.True(menu == null && config == null, "the stacked menu was not released");
			}
		}

		static UIWidget Widget(FooterController footer, int width)
		{
			GameObject go = new GameObject("w" + width);
			go.transform.parent = footer.contentsPanel.transform;
			UIWidget widget = go.AddComponent<UIWidget>();
			widget.width = width;
			widget.alpha = 0;
			return widget;
		}

		[Fact]
		public void TheFooterShowsTheContentsListedForTheSubSceneButAnOverlayKeepsThem()
		{
			using (var client = new Client()) {
				client.StartToMainMenu();
				FooterController footer = FooterController.Instance;
				footer.contentsPanel.SetRect(0, 0, 400, 100);
				UIWidget stamina = Widget(footer, 120), items = Widget(footer, 80), rating = Widget(footer, 100);
				footer.footerWidgets.Add(new FooterController.FooterWidgets { sceneType = SSType.PlayMenu, drawFooter = new List<UIWidget> { stamina, items } });
				footer.footerWidgets.Add(new FooterController.FooterWidgets { sceneType = SSType.MainMenu, drawFooter = new List<UIWidget> { rating } });
				footer.footerWidgets.Add(new FooterController.FooterWidgets { sceneType = SSType.Config, drawFooter = new List<UIWidget> { stamina } });

				MenuTests.Go<SubScene>(client, Current().GetComponent<MainMenuSubScene>().onClickGoPlay, SSType.PlayMenu);
				Assert.Equal(new[] { 1f, 1f, 0f }, new[] { stamina.alpha, items.alpha, rating.alpha });
				Assert.Equal(new[] { 200f, 80f }, new[] { stamina.transform.localPosition.x, items.transform.localPosition.x });
				Assert.Equal(270, footer.bgWidget.width);

				MenuTests.Go<MainMenuSubScene>(client, () => SubSceneManager.Instance.ChangeSubScene(SSType.MainMenu), SSType.MainMenu);
				MenuTests.Go<ConfigSubScene>(client, Current().GetComponent<MainMenuSubScene>().onClickConfig, SSType.Config);
				Assert.Equal(new[] { 0f, 0f, 1f }, new[] { stamina.alpha, items.alpha, rating.alpha });
				Assert.Equal(200f, rating.transform.localPosition.x);
			}
		}
	}
}
