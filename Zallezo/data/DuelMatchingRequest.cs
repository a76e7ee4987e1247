/*
 * Standalone request holding only a string user id; it does not derive from CommonRequest.
 */
using System;
using UnityEngine;
using Zallezo;
using Zallezo.data;

namespace Zallezo.data
{
    /// <summary>
    /// バーチャルマッチングリクエスト
    /// </summary>
    [Serializable]
    public class DuelMatchingRequest
    {
        public string  userId;          //!< ユーザID
    }
}
