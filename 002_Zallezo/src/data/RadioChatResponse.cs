using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    /// <summary>
    /// ラジオチャット送信レスポンス（PRTID:12015使用）
    /// </summary>
    [Serializable]
    public class RadioChatResponse : CommonResponse
    {
        public int              chat_number;      //!< ラジオチャットＩＤ
        public int              side;             //!< 陣営ＩＤ
    }
}
