/*
 * Removes the friend given by uid through api/FriendDelete/. Its request and reply have the same
 * shape as the approve and deny calls.
 */
using UnityEngine;

namespace Zallezo.ProtocolService
{
    public class FriendDeleteService : ProtocolServiceBase
    {
		#region 定数
		/// URLパス
        public override string url { get { return "api/FriendDelete/"; } }
 		#endregion // 定数

		/// リクエスト
        public class Request : ProtocolRequest
        {
            public int uid; // ユーザーID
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
        /// <summary>
        /// The setter keeps a value only if it is this class's Response; anything else sets
        /// response to null.
        /// </summary>
        public override ProtocolResponse responseObject { get { return response;} set { response = value as Response; } }
 		#endregion // プロパティ
    }
}
