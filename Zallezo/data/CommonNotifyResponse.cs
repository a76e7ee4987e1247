/*
 * CommonResponse with only a notice list added, the same list ActNotifyResponse carries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    [Serializable]
    public class CommonNotifyResponse : CommonResponse
    {
        public List<ActNotifyInfo>    noticelist;         //!< 通知リスト
    }
}
