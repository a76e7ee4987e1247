/*
 * Request body for id 1010 carrying only a user id, without the CommonRequest base.
 */
using System;
using UnityEngine;
using Zallezo;
using Zallezo.data;

namespace Zallezo.data
{
    /// <summary>
    /// マッチングキャンセルリクエスト（PRTID:1010使用）
    /// </summary>
    [Serializable]
    public class MatchingCancelRequest
    {
        public int  user_id;          //!< ユーザID E.G.:10000
    }
}
