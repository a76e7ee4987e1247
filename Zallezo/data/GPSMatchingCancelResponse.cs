/*
 * Empty CommonResponse subclass with no Serializable attribute.
 */
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    public class GPSMatchingCancelResponse : CommonResponse
    {
        //  GPSマッチングキャンセルリスポンス
    }
}
