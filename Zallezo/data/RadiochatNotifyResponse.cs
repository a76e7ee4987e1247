/*
 * Type resolved for id 20002, carrying a chat number and a side number on top of CommonResponse.
 */
using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    /// <summary>
    /// ラジオチャットNOTIFY（PRTID:20002使用）
    /// </summary>
    [Serializable]
    public class RadiochatNotifyResponse : CommonResponse
    {
        public int              chat_number;      //!< ラジオチャットＩＤ
        public int              side;             //!< 陣営ＩＤ
    }
}
