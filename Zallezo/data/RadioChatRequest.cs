/*
 * Request body for id 2015, adding one chat number to CommonRequest.
 */
using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    /// <summary>
    /// ラジオチャット送信リクエスト（PRTID:2015使用）
    /// </summary>
    [Serializable]
    public class RadioChatRequest : CommonRequest
    {
        public int            chat_number;        //!< ラジオチャットＩＤ
    }
}
