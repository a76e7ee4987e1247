using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    /// <summary>
    /// 自動オン・オフ切替リクエスト（PRTID:2017使用）
    /// </summary>
    [Serializable]
    public class AutoBattleRequest : CommonRequest
    {
        //  PrtID 2017：CommonRequest属性のみ
        //  PrtId 12017：CommonResponse属性のみ
    }
}
