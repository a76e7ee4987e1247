/*
 * Adds no fields, so it serializes exactly like a CommonRequest.
 */
using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    [Serializable]
    public class ConcedeRequest : CommonRequest
    {
        //  PrtID 1011：CommonRequest属性のみ
        //  PrtId 11011：CommonRequest属性のみ
    }
}
