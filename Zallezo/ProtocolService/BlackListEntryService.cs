/*
 * Adds the user given by uid through api/BlackListEntry/. Like the delete call, its Response
 * carries only the common reply fields.
 */
using UnityEngine;

namespace Zallezo.ProtocolService
{
    public class BlackListEntryService : ProtocolServiceBase
    {
		#region 定数
		/// URLパス
        public override string url { get { return "api/BlackListEntry/"; } }
 		#endregion // 定数

        /// リクエスト
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// The ID of the user to add. This request differs from BlackListDeleteService only in
            /// its url.
            /// </summary>
            public int uid;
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
