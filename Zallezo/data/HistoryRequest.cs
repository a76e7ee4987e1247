/*
 * Request body for id 2012, adding one integer history id to CommonRequest.
 */
using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    /// <summary>
    /// リプレイ情報の要求リクエスト（PRTID:2012使用）
    /// </summary>
    [Serializable]
    public class HistoryRequest : CommonRequest
    {
        public int            historyId;              //!< 履歴ＩＤ
    }
}
