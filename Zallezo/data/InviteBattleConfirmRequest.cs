/*
 * Request body for id 1005, with the same three integer fields as GPSMatchingConfirmRequest and no
 * CommonRequest base.
 */
using System;
using UnityEngine;
using Zallezo;
using Zallezo.data;

namespace Zallezo.data
{
    /// <summary>
    /// 対戦申請承諾拒否リクエスト（PRTID:1005使用）
    /// </summary>
    [Serializable]
    public class InviteBattleConfirmRequest
    {
        public int  user_id;          //!< ユーザーＩＤ
        public int  enemy_user_id;    //!< 対戦相手ＩＤ
        public int  battle_flag;      //!< 対戦フラグ
    }
}
