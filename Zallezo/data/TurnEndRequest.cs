/*
 * Request body for id 2006: a turn number and a timeout flag, on top of CommonRequest.
 */
using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    /// <summary>
    /// ターン終了リクエスト（PRTID:2006使用）
    /// </summary>
    [Serializable]
    public class TurnEndRequest : CommonRequest
    {
        public int    turn;           //!< ターン通し番号
        public int    timeoutFlag;    //!< タイムアウトフラグ  0:通常ターン終了、1:ターン終了タイムアウト、2:再試行
    }
}
