using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    /// <summary>
    /// プレイヤーデータクラス
    /// </summary>
    [Serializable]
    public class PlayerInfo
    {
        /// <summary>
        /// Plain data holder. name uses System.String, which is identical to the string keyword.
        /// </summary>
        public int  user_id;			//!< ユーザID
        public int  lp;					//!<  ライフポイント
        public int  championMid;		//!<  チャンピオンＩＤ
        public int  dcid;				//!<  カードの識別ID
        public int  mid;				//!<  カードＩＤ
        public String name;			//!<  ニックネーム
    }
}
