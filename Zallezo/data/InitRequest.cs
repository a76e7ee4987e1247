using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    /// <summary>
    /// バトル開始時の初期化リクエスト（PRTID:2000使用）
    /// </summary>
    [Serializable]
    public class InitRequest : CommonRequest
    {
        /// <summary>
        /// Sent as id 2000 at battle start. Any field left unassigned goes out as the int default,
        /// 0.
        /// </summary>
        public int            deck_id;            //!< バトル開始時に使用するデッキのＩＤ（マジックナンバー）
        public int            system_deck_flag;   //!< システムデッキの場合 1, ユーザプレイのデッキの場合 0
        public int            region;             //!< リージョン指定 europe:0, japan:1, comic:2 ※region,deck_id,system_deck_flagは任意変更可能で、指定がなければサーバ側で設定してあるものが使用される
    }
}
