/*
 * Type and id pair used by the attack, guard, focus and debug requests.
 */
using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    [Serializable]
    public class TargetInfo
    {
        public int  targetType;     //対象種別
        public int  targetId;       //対象ＩＤ(LPの場合はside)
    }
}
