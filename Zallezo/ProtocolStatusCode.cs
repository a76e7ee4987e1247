/*
 * Status codes in numbered blocks: the general codes are 0 to 4, and further blocks begin at 10,
 * 20, 30, 50 and 90.
 */
namespace Zallezo
{
	public enum ProtocolStatusCode
	{
		E_OK,
		E_NG,
		E_REQUEST,
		E_CHAR_NUM,
		E_NG_WORD,
		E_USER_ID = 10,
		E_BATTLE_ID,
		E_FRIEND_CODE,
		E_INCENTIVE_CODE,
		E_SIGNATURE,
		/// <summary>
		/// The _LACK codes run from 20 to 24.
		/// </summary>
		E_GOLD_LACK = 20,
		E_DUST_LACK,
		E_ITEM_LACK,
		E_CARD_LACK,
		E_CHAMPION_LACK,
		/// <summary>
		/// The _OVER codes run from 30 to 33.
		/// </summary>
		E_DECK_OVER = 30,
		E_DECK_CARDNUM_OVER,
		E_FRIEND_OVER,
		E_BLACKLIST_OVER,
		E_TOURNAMENT_ENTRY = 50,
		E_TOURNAMENT_TIME,
		E_BLACKLIST,
		E_DUPLICATE_NAME,
		E_NO_ACTIVE,
		E_MATCH_OTHER,
		E_DUEL_OTHER,
		E_NOMORE_TODAY = 90
	}
}
