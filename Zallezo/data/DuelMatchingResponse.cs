using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    /// <summary>
    /// バーチャルマッチング応答（初回リクエストを排除）
    /// </summary>
    [Serializable]
    public class DuelMatchingResponse : CommonResponse
    {
        /// <summary>
        /// The int type does not restrict status, so readers must handle values outside 0 to 2.
        /// </summary>
        public int                 status;        //!< ステータス(0=NG, 1=OK, 2=Busy)
    }
}
