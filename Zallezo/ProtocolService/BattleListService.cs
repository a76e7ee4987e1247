/*
 * Fetches one page of battle records from api/BattleListCall/. The caller sets pagenum and reads
 * back the page, the page count and a spectator host and port.
 */
namespace Zallezo.ProtocolService
{
    /* 勝敗ログ情報取得 */
    public class BattleListService : ProtocolServiceBase
    {
        public override string url { get { return "api/BattleListCall/"; } }

        public class Request : ProtocolRequest
        {
            public int pagenum; // ページ番号
        }
        public class Response : ProtocolResponse
        {
            public BattleInfoList[] battleInfoList;
            /// <summary>
            /// The echoed page number and the page count let the caller step through pages with
            /// further requests.
            /// </summary>
            public int pagenum; /* ページ番号 */
            public int pagemax; /* 最大ページ */
            
            /// <summary>
            /// ランダム観戦用IP
            /// </summary>
            public string spectatorHost;
            /// <summary>        
            /// ランダム観戦用ポート
            /// </summary>
            public int spectatorPort;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response;} set { response = value as Response; } }
    }
}
