/*
 * Empty CommonResponse subclass that DATA_DICT returns for protocol id 11001.
 */
using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    [Serializable]
    public class TournamentMatchingResponse : CommonResponse
    {
        //  大会マッチングリスポンス
    }
}
