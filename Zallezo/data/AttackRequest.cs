/*
 * Request body for id 2003: the attacking pid and a TargetInfo list, added to what CommonRequest
 * carries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    /// <summary>
    /// 攻撃の基本リクエスト（PRTID:2003使用）
    /// </summary>
    [Serializable]
    public class AttackRequest : CommonRequest
    {
        public int                        pid;               //!< 対象生物ID
        public List<TargetInfo>           targetInfoList;    //!< 選択対象リスト
    }
}
