/*
 * Request body for id 1000: a user id and a matching condition, not derived from CommonRequest.
 */
using System;
using UnityEngine;
using Zallezo;
using Zallezo.data;

namespace Zallezo.data
{
    /// <summary>
    /// 対戦マッチングリクエスト（PRTID:1000使用）
    /// </summary>
    [Serializable]
    public class MatchingRequest
    {
        public int  user_id;          //!< ユーザID E.G.:10000
        public int  matchingCond;     //!< マッチング条件
    }
}
