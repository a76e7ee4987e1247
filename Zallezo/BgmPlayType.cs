/*
 * Music play situations numbered 0 (None) to 8 (BattleLose).
 */
namespace Zallezo
{
	public enum BgmPlayType
	{
		None,
		FirstMain,
		NormalMain,
		Battle,
		Shop,
		DeckEditor,
		BattleEnd,
		BattleVictory,
		BattleLose
	}
}
