/*
 * Fetches one page of friends from api/FriendsListCall/. The caller sets pagenum, and the reply
 * returns FriendInfo entries, the echoed page number and the page count.
 */
namespace Zallezo.ProtocolService
{
    public class FriendListService : ProtocolServiceBase
    {
		#region 定数
        public override string url { get { return "api/FriendsListCall/"; } }
 		#endregion

        public class Request : ProtocolRequest
        {
            public int pagenum; /* ページ番号 */
        }
        public class Response : ProtocolResponse
        {
            /// <summary>
            /// Uses the same FriendInfo type as the list in BlackListService.
            /// </summary>
            public FriendInfo[] friendListInfoList;
            public int pagemax; /* 最大ページ */
            public int pagenum; /* ページ番号 */
        }

		#region データ
        public Request request = new Request();
        public Response response = new Response();
 		#endregion // データ

		#region プロパティ
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response;} set { response = value as Response; } }
 		#endregion // プロパティ
    }
}
