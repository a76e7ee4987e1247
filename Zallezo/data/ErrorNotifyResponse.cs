/*
 * Type resolved for protocol id 40000, adding one integer status to the CommonResponse fields.
 */
using System;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    /// <summary>
    /// 通信エラー通知レスポンス（PRTID:40000使用）
    /// </summary>
    [Serializable]
    public class ErrorNotifyResponse : CommonResponse
    {
        public int            status;             //!< 異常終了ステータス
    }
}
