/*
 * Empty CommonResponse subclass that DATA_DICT returns for protocol id 11003.
 */
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    public class GPSMatchingConfirmResponse : CommonResponse
    {
        //  GPSマッチング承諾・拒否リスポンス
    }
}
