/*
 * Standalone request pairing a string battle id with a side number; not derived from
 * CommonRequest.
 */
using System;
using UnityEngine;
using Zallezo;
using Zallezo.data;

namespace Zallezo.data
{
    /// <summary>
    /// ウォッチ接続リクエスト（PRTID:350使用）
    /// </summary>
    [Serializable]
    public class WatchStartRequest
    {
        public string  battle_id;    //!< マッチングクエストから通知されるバトルＩＤ
        public int     side;         //!< 自分の陣営（SIDE:0 or 1）
    }
}
