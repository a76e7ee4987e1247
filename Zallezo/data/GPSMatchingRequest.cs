/*
 * Request body for id 1002, pairing a user id with a Location; not derived from CommonRequest.
 */
using System;
using UnityEngine;
using Zallezo;
using Zallezo.data;

namespace Zallezo.data
{
    /// <summary>
    /// GPSマッチングリクエスト（PRTID:1002使用）
    /// </summary>
    [Serializable]
    public class GPSMatchingRequest
    {
        public int       user_id;         //!< ユーザーＩＤ
        public Location  locationInfo;    //!< 位置情報
    }
}
