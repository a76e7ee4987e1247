/*
 * Empty CommonResponse subclass that DATA_DICT returns for protocol id 11010.
 */
using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    [Serializable]
    public class MatchingCancelResponse : CommonResponse
    {
        //  対戦マッチングキャンセルリスポンス
    }
}
