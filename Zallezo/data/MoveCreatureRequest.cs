/*
 * Request body for id 2018: a creature pid and the destination cell, on top of CommonRequest.
 */
using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    /// <summary>
    /// 常在型配置・移動リクエスト（PRTID:2018使用）
    /// </summary>
    [Serializable]
    public class MoveCreatureRequest : CommonRequest
    {
        public int                    pid;         //!< 対象生物ID
        public int                    position;    //!< 指定対象となるセルID
    }
}
