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
	}
}
