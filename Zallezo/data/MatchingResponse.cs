/*
 * Empty CommonResponse subclass that DATA_DICT returns for both 11000 and 11007.
 */
using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    [Serializable]
    public class MatchingResponse : CommonResponse
    {
        //  対戦マッチングリスポンス
    }
}
