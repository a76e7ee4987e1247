/*
 * Request body for id 2002: the card's dcid and the cell to place it on.
 */
using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    /// <summary>
    /// 常在型カード配置リクエスト（PRTID:2002使用）
    /// </summary>
    [Serializable]
    public class SpellRequest : CommonRequest
    {
        public int                    dcid;         //!< 配置するカードの識別ID
        public int                    position;     //!< 配置先のセルID
    }
}
