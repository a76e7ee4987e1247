/*
 * Type ParserFactory maps to protocol id 20000; extends CommonResponse with a notice list and two
 * integers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    [Serializable]
    public class ActNotifyResponse : CommonResponse
    {
        public List<ActNotifyInfo>    noticelist;         //!< 通知リスト
        public int                    force;              //!< バトル強制終了フラグ
        public int                    side;               //!< 陣営番号
    }
}
