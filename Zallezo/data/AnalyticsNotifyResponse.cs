/*
 * Type resolved for protocol id 20003; carries an event id string and its analytics entries on top
 * of the CommonResponse fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zallezo;

namespace Zallezo.data
{
    /// <summary>
    /// アナリティクスイベントデータ通知レスポンス（PRTID:20003使用）
    /// </summary>
    [Serializable]
    public class AnalyticsNotifyResponse : CommonResponse
    {
        public  string                 eventId;               //!< 発生したイベント
        public  List<AnalyticsInfo>    analyticsInfoList;     //!< アナリティクスイベントデータリスト
    }
}
