/*
 * Starts a Client at the main menu and checks how the social login, ads, push messages,
 * achievements and the help web view behave here. Each failure is checked through its visible
 * result: a belt dialog's message, text written to the console, a private flag, or the API names
 * the server recorded. The ad test swaps Console.Out for a StringWriter and puts the old writer
 * back in finally, so an assertion that fails there still leaves later tests writing to the
 * console.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Zallezo.Tests
{
	/// <summary>Social link, ads and push, achievements and the web view with the plug-in stand-ins.</summary>
	public class PlatformTests
	{
		[Fact]
		public void LinkingFacebookFromTheSettingsIsRefusedAndLinksNothing()
		{
			using (var client = new Client()) {
				client.StartToMainMenu();
				ConfigSubScene config = ReplayTests.Open<ConfigSubScene>(client, () => Object.FindObjectOfType<MainMenuSubScene>().onClickConfig());
				config.OnClickSocialNetwork();
				Assert.True(client.RunUntil(() => Object.FindObjectOfType<DialogBelt>() != null));
				Assert.Equal("Login Fail, Please try again", Object.FindObjectOfType<DialogBelt>().dialogData.textData["Message"]);
				Assert.False(InputMask.enabled);
				// One more second gives any late social call time to reach the server before
				// checking that none did and that the stored social id and login type kept their
				// defaults.
				client.Run(1);
				Assert.DoesNotContain(client.Server.ApiCalls, a => a.StartsWith("Social"));
				Assert.Equal("", CustomPlayerPrefs.GetString(PPKey.SocialId));
				Assert.Equal((int)LoginType.Default, CustomPlayerPrefs.GetInt(PPKey.SocialType));
			}
		}

		[Fact]
		public void WithoutAnAdSdkNoAdvertisingIdIsSentEventsAreDroppedAndAPushMessageShowsABelt()
		{
			var output = new StringWriter();
			TextWriter console = Console.Out;
			// The ad layer's errors are read back from the text written to the console, so console
			// output is captured for the length of the test.
			Console.SetOut(output);
			try {
				using (var client = new Client()) {
					client.StartToMainMenu();
					Assert.Null(AdSDKManager.Instance.advertisingId);
					// Requests is locked while it is enumerated, as the other tests lock it too.
					lock (client.Server.Requests) {
						Assert.All(client.Server.Requests, r => Assert.Equal("", r.Map["advertisingId"]));
					}
					Analytics.SendErrorClientPopup(3, "boom");
					client.Run(0.5f);
					Assert.Contains("sendAdLaunchEvent Error:NoAdServer", output.ToString());
					Assert.Contains("SendAnalyticsEvent " + AdSDKAppEvent.ErrorClientPopup + " Error:NoAdServer", output.ToString());

					// An empty message is sent first: only the second message's text may appear
					// among all belts, so the empty one must show none.
					GameObject.Find("NotificationCenter").SendMessage("OnReceiveMessage", "");
					GameObject.Find("NotificationCenter").SendMessage("OnReceiveMessage", "Double coins today");
					client.Run(0.5f);
					Assert.Equal(new[] { "Double coins today" }, Object.FindObjectsOfType<DialogBelt>().Select(b => b.dialogData.textData["Message"]));
				}
			} finally {
				Console.SetOut(console);
			}
		}

		[Fact]
		public void AchievementsStayOffWhenThePlayServicesSignInIsRefused()
		{
			using (var client = new Client()) {
				client.StartToMainMenu();
				PlatformServiceManager platform = PlatformServiceManager.Instance;
				// _isEnabled is set by reflection so that AuthenticatePlatform runs as if the
				// service were on; the refused sign-in must turn it back off.
				var enabled = typeof(PlatformServiceManager).GetField("_isEnabled", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
				enabled.SetValue(platform, true);
				platform.AuthenticatePlatform();
				Assert.False((bool)enabled.GetValue(platform));
				// Clearing a quest that has a performanceId must not lead to an UpdateAchievement
				// call while the service is off.
				platform.ClearQuestList(new[] { new QuestInfo { performanceId = "first_win" } });
				client.Run(1);
				Assert.DoesNotContain("UpdateAchievement", client.Server.ApiCalls);
			}
		}

		[Fact]
		public void HelpOpensTheHelpPageInAWebViewFittedToTheScreenAndClosingTheDialogRemovesIt()
		{
			using (var client = new Client()) {
				client.StartToMainMenu();
				ConfigSubScene config = ReplayTests.Open<ConfigSubScene>(client, () => Object.FindObjectOfType<MainMenuSubScene>().onClickConfig());
				config.OnClickHelp();
				client.Run(0.5f);
				UniWebView web = WebViewManager.Instance.GetComponent<UniWebView>();
				Assert.Equal(client.Server.BaseUrl + "files/help.html", web.url);
				// With a 1920 by 1080 default, the expected insets are 300 top, 95 bottom and 960
				// - 544 = 416 on each side.
				int height = QualityManager.Instance.defaultHeightResolution, width = QualityManager.Instance.defaultWidthResolution;
				// Insets made for a 1080 px tall screen (300 top, 95 bottom, 1088 wide in the middle), scaled to this one.
				Assert.Equal(new[] { height * 300 / 1080, height * 95 / 1080, (int)(width / 2 - height * 544 / 1080.0), (int)(width / 2 - height * 544 / 1080.0) },
					new[] { web.insets.top, web.insets.bottom, web.insets.left, web.insets.right });

				// Completing the dialog must remove the UniWebView component; the one-second run
				// lets that removal take effect before the check.
				DialogManager.Instance.Complete();
				client.Run(1);
				Assert.Null(WebViewManager.Instance.GetComponent<UniWebView>());
			}
		}
	}
}
