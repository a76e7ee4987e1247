/*
 * Accepts the friend request from the user in uid through api/FriendApprove/. FriendDenyService
 * sends a request of the same shape to reject it.
 */
using UnityEngine;

namespace Zallezo.ProtocolService
{
    public class FriendApproveService : ProtocolServiceBase
    {
		#region 定数
		/// URLパス
        public override string url { get { return "api/FriendApprove/"; } }
 		#endregion // 定数

		/// リクエスト
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// Only uid is added to the defaults, and the reply has just the common fields.
            /// </summary>
            public int uid; // 申請元のユーザーID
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
