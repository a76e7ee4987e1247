/*
 * Holds the English text shown for each server status code when a reply carries RESULT_STATUS.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Zallezo
{
    /// <summary>
    /// ProtocolManager reads statusMessage with the dictionary indexer, keyed by the reply's
    /// statusCode, and shows the text in a dialog that has no logout callback. A status code with
    /// no entry here makes that lookup throw KeyNotFoundException, so each code the server can
    /// return with RESULT_STATUS needs a pair in this table. The texts are fixed English strings
    /// and do not follow the system language. The field is public and static, so any code can
    /// replace or change the table at run time.
    /// </summary>
    public class StatusMessage
    {
        // ステータスコードとメッセージのペア
        public static Dictionary<ProtocolStatusCode, string> statusMessage = new Dictionary<ProtocolStatusCode,string>()
        { 
            { ProtocolStatusCode.E_OK, "" },
            { ProtocolStatusCode.E_NG, "System Error" },
            { ProtocolStatusCode.E_REQUEST, "Request Error" },
            { ProtocolStatusCode.E_CHAR_NUM, "Word Number Error" },
            { ProtocolStatusCode.E_NG_WORD, "This username contains invalid characters. Please try again" },
            { ProtocolStatusCode.E_USER_ID, "Not Found User" },
            { ProtocolStatusCode.E_BATTLE_ID, "Not Found Battle" },
            { ProtocolStatusCode.E_FRIEND_CODE, "Invalid Friend Code" },
            { ProtocolStatusCode.E_INCENTIVE_CODE, "Invalid Incentive Code" },
            { ProtocolStatusCode.E_SIGNATURE, "Invalid Signature" },
            { ProtocolStatusCode.E_GOLD_LACK, "Lack of Gold" },
            { ProtocolStatusCode.E_DUST_LACK, "Lack of Dust" },
            { ProtocolStatusCode.E_ITEM_LACK, "Lack of Item" },
            { ProtocolStatusCode.E_CARD_LACK, "Lack of Gem" },
            { ProtocolStatusCode.E_CHAMPION_LACK, "Lack of Aspiroi" },
            { ProtocolStatusCode.E_DECK_OVER, "No More Make a Deck" },
            { ProtocolStatusCode.E_DECK_CARDNUM_OVER, "No More Add a Gem" },
            { ProtocolStatusCode.E_FRIEND_OVER, "No More Add a Friend" },
            { ProtocolStatusCode.E_BLACKLIST_OVER, "No More Add a Blacklist" },
            { ProtocolStatusCode.E_TOURNAMENT_ENTRY, "Not Entry Tournament" },
            { ProtocolStatusCode.E_TOURNAMENT_TIME, "Out of Tournament Time" },
            { ProtocolStatusCode.E_BLACKLIST, "Entry Blacklist" },
            { ProtocolStatusCode.E_DUPLICATE_NAME, "Duplicate Name" },
            { ProtocolStatusCode.E_NO_ACTIVE, "This User No Active" },
            { ProtocolStatusCode.E_MATCH_OTHER, "Other Matching Error" },
            { ProtocolStatusCode.E_DUEL_OTHER, "Other Duel Error" },
            { ProtocolStatusCode.E_NOMORE_TODAY, "Action No More Today" },
        };  
    }
}
