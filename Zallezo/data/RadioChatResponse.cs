using System;

namespace Zallezo.data
{
    /// <summary>
    /// ラジオチャット送信レスポンス（PRTID:12015使用）: the same body as the chat notice.
    /// </summary>
    [Serializable]
    public class RadioChatResponse : RadiochatNotifyResponse
    {
    }
}
