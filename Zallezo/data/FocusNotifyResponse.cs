/*
 * Type resolved for id 20001; carries the focused targets as a TargetInfo list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    [Serializable]
    public class FocusNotifyResponse : CommonResponse
    {
        //  成功レスポンス
        public List<TargetInfo>       targetInfoList;     //!< フォーカス対象リスト
    }
}
