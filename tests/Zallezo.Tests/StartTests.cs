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

				Assert.Equal(new[] { "Account", "Session", "Login", "GameStart" }, client.Server.ApiCalls.GetRange(0, 4).ToArray());
				Assert.Equal("Player", ApplicationModel.Instance.userInfo.userName);
				Assert.True(ApplicationModel.Instance.isLoggedIn);
				Assert.Equal("Stone Guard", LocalMasterManager.Instance.GetCard(101).name);
			}
		}
	}
}
