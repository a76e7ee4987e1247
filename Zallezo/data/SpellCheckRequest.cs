/*
 * Request body for id 2019, adding only the card's dcid to CommonRequest.
 */
using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    /// <summary>
    /// 常在型カード配置チェックリクエスト（PRTID:2019使用）
    /// </summary>
    [Serializable]
    public class SpellCheckRequest : CommonRequest
    {
        public int                  dcid;         //!< 配置するカードの識別ID
    }
}
