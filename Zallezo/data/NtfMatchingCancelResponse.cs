/*
 * Empty type for id 30003, with no CommonResponse base class.
 */
using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    [Serializable]
    public class NtfMatchingCancelResponse
    {
        //  対戦マッチングキャンセルNOTIFY
    }
}
