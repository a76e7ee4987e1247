/*
 * Request body for id 1006 naming the user and an NPC opponent; not derived from CommonRequest.
 */
using System;
using UnityEngine;
using Zallezo;
using Zallezo.data;

namespace Zallezo.data
{
    /// <summary>
    /// 練習対戦マッチングリクエスト（PRTID:1006使用）
    /// </summary>
    [Serializable]
    public class PracticeMatchingRequest
    {
        public int  user_id;          //!< ユーザーＩＤ
        public int  npc_id;           //!< 対戦相手NPCのＩＤ
    }
}
