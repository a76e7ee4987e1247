/*
 * Sub-scene groups numbered 0 to 3; Menu is the default value.
 */
namespace Zallezo
{
	public enum SubSceneGroup
	{
		Menu,
		Battle,
		DeckEditor,
		Shop
	}
}
