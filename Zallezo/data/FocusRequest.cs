/*
 * Request body for id 2016 whose only added member is the list of targets to focus.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    /// <summary>
    /// フォーカス対象リクエスト（PRTID:2016使用）
    /// </summary>
    [Serializable]
    public class FocusRequest : CommonRequest
    {
        public List<TargetInfo>           targetInfoList;    //!< フォーカス対象リスト
    }
}
