/*
 * Request body for id 1003; it does not derive from CommonRequest, so both user ids travel as its
 * own fields.
 */
using System;
using UnityEngine;
using Zallezo;
using Zallezo.data;

namespace Zallezo.data
{
    /// <summary>
    /// GPSマッチング承諾・拒否リクエスト（PRTID:1003使用）
    /// </summary>
    [Serializable]
    public class GPSMatchingConfirmRequest
    {
        public int  user_id;          //!< ユーザーＩＤ
        public int  enemy_user_id;    //!< 対戦相手ＩＤ
        public int  battle_flag;      //!< 対戦フラグ
    }
}
