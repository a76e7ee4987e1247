/*
 * Request body for id 1004 holding the sender and target user ids; not derived from CommonRequest.
 */
using System;
using UnityEngine;
using Zallezo;
using Zallezo.data;

namespace Zallezo.data
{
    /// <summary>
    /// 対戦申請リクエスト（PRTID:1004使用）
    /// </summary>
    [Serializable]
    public class InviteBattleRequest
    {
        public int  user_id;          //!< ユーザーＩＤ
        public int  target_user_id;   //!< 申請先ユーザーＩＤ
    }
}
