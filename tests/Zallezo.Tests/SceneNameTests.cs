/*
 * Checks that SceneName.GetName returns table names that differ from the enum names. It also walks
 * the menu, shop and tournament scenes through their scene workers after loading the menu by that
 * table name. The tournament answer is queued before the menu loads, so the tournament scene can
 * show its information and buttons when it opens.
 */
using UnityEngine;
using Xunit;
using Zallezo;

namespace Zallezo.Tests
{
	public class SceneNameTests
	{
		[Fact]
		public void PatternsMapToTheTableNamesNotTheEnumNames()
		{
			Assert.Equal("BattleStage3D", SceneName.GetName(ScenePattern.BattleStage));
			Assert.Equal("DeckEditor", SceneName.GetName(ScenePattern.DeckEditor3D));
			Assert.Equal("Main", SceneName.GetName(ScenePattern.Main));
		}

		[Fact]
		public void TheLegacyScenesChangeByTheirSceneNames()
		{
			using (var client = new Client()) {
				client.Api("TournamentInfo", "{\"tournamentId\": 4, \"term\": 2, \"information\": \"Spring cup\", \"entryFlag\": 1}");
				// The menu is loaded by the name GetName returns, which is the name the workers
				// use to change scenes.
				StandIn.LoadSceneNow(SceneName.GetName(ScenePattern.Menu));
				Assert.True(client.RunUntil(() => client.Server.ApiCalls.Contains("HeartBeat")));
				Object.FindObjectOfType<MenuSceneWorker>().onClickGoShop();
				client.Run(0.1f);
				// The shop opened from the menu lists ten entries in its grid.
				Assert.Equal(10, GameObject.Find("Grid").transform.childCount);

				Object.FindObjectOfType<ShopSceneWorker>().onClickGoMenu();
				client.Run(0.1f);
				Object.FindObjectOfType<MenuSceneWorker>().onClickGoTournament();
				Assert.True(client.RunUntil(() => Object.FindObjectOfType<TournamentSceneWorker>() != null));
				client.Run(0.1f);
				TournamentView view = Object.FindObjectOfType<TournamentSceneWorker>().tmView;
				Assert.Equal("Spring cup", view.infoLabel.text);
				// With entryFlag 1 in the answer, the start button shows and the join button stays
				// hidden.
				Assert.True(view.startBtn.gameObject.activeSelf);
				Assert.False(view.joinBtn.gameObject.activeSelf);
			}
		}
	}
}
