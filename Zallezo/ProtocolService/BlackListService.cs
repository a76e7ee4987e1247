/*
 * Fetches one page of blacklisted users from api/BlackListCall/. They are returned as FriendInfo
 * entries together with the page number and the page count.
 */
namespace Zallezo.ProtocolService
{
    /* ブラックリスト情報取得 */
    public class BlackListService : ProtocolServiceBase
    {
        public override string url { get { return "api/BlackListCall/"; } }

        public class Request : ProtocolRequest
        {
            public int pagenum; // ページ番号
        }
        public class Response : ProtocolResponse
        {
            public int pagenum; /* ページ番号 */
            public int pagemax; /* 最大ページ */
            
            /// <summary>
            /// Uses the same FriendInfo type as the friend list reply.
            /// </summary>
            public FriendInfo[] blackListInfoList; /* ブラック情報 */
        }

        public Request request = new Request();
        public Response response = new Response();

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response;} set { response = value as Response; } }
    }
}
