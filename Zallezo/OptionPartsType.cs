/*
 * Option part kinds numbered 0 (None) to 7 (HandConsole).
 */
namespace Zallezo
{
	public enum OptionPartsType
	{
		None,
		BattleStage,
		DeckEditor,
		ShopBody,
		BattleBottoms,
		AnotherWorldBody,
		TimeBoard,
		HandConsole
	}
}
