/*
 * Requests api/BattleLogInfo/ for the user given by userId. The reply carries that user's info
 * together with champion and faction lists.
 */
using System.Collections.Generic;

namespace Zallezo.ProtocolService
{
    /* 勝敗ログ情報取得 */
    public class BattleLogListService : ProtocolServiceBase
    {
        public override string url { get { return "api/BattleLogInfo/"; } }

        public class Request : ProtocolRequest
        {
            /// <summary>
            /// This userId is the target of the lookup. It is separate from the user-id header that
            /// ProtocolManager adds from the stored session.
            /// </summary>
            public int userId; // ユーザーID
        }
        public class Response : ProtocolResponse
        {
            public UserInfo userInfo; /* ゲーム内ユーザー情報 */
            public List<ChampionInfo> championInfoList; /* エンペラー情報 */
            public FactionInfo[] factionInfoList; /* ユーザー所属派閥情報 */
        }

        public Request request = new Request();
        public Response response = new Response();

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response;} set { response = value as Response; } }
    }
}
