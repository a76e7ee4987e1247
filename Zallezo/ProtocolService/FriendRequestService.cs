/*
 * Sends a friend request by friend code, not by user ID, through api/FriendRequest/. The reply
 * carries only the common fields.
 */
using UnityEngine;

namespace Zallezo.ProtocolService
{
    public class FriendRequestService : ProtocolServiceBase
    {
		#region 定数
		/// URLパス
        public override string url { get { return "api/FriendRequest/"; } }
		#endregion

		/// リクエスト
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// The approve, deny and delete calls send a numeric uid, but this call takes the code
            /// as a string.
            /// </summary>
            public string friendCode; // フレンドコード
        }

		/// レスポンス
        public class Response : ProtocolResponse
        {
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
