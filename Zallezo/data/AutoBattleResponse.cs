using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    /// <summary>
    /// 自動オン・オフ切替リスポンス（PRTID:12017使用）
    /// </summary>
    [Serializable]
    public class AutoBattleResponse : CommonResponse
    {
        //  PrtID 2017：CommonRequest属性のみ
        //  PrtId 12017：CommonResponse属性のみ
    }
}
