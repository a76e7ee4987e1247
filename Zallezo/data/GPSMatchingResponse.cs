/*
 * Empty CommonResponse subclass that DATA_DICT returns for protocol id 11002.
 */
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    public class GPSMatchingResponse : CommonResponse
    {
        //  GPSマッチングリスポンス
    }
}
