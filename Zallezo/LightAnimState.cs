/*
 * Light animation states numbered 0 to 3; Default is also the default value.
 */
namespace Zallezo
{
	public enum LightAnimState
	{
		Default,
		Battle,
		Shop,
		DeckEditor
	}
}
