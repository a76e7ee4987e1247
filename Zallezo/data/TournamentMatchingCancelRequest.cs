/*
 * Request holding a user id and a tournament id, the same two fields as TournamentMatchingRequest;
 * not derived from CommonRequest.
 */
using System;
using UnityEngine;
using Zallezo;
using Zallezo.data;

namespace Zallezo.data
{
    /// <summary>
    /// 大会マッチングキャンセルリクエスト
    /// </summary>
    [Serializable]
    public class TournamentMatchingCancelRequest
    {
        public int  user_id;          //!< ユーザーＩＤ（E.G.:10000）
        public int  tournament_id;    //!< 大会ＩＤ（E.G.:101（リトライ戦のマジックナンバー）マスタデータとの整合は Match.inc の定数によって判断する）
    }
}
