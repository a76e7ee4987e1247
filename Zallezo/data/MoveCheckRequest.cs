/*
 * Request body for id 2020, adding only a creature pid to CommonRequest.
 */
using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    /// <summary>
    /// 常在型配置・移動チェックリクエスト（PRTID:2020使用）
    /// </summary>
    [Serializable]
    public class MoveCheckRequest : CommonRequest
    {
        public int                    pid;   //!< 対象生物ID
    }
}
