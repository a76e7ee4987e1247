/*
 * Claims presents through api/GainPresent/. The request sends only the inherited defaults, and the
 * reply returns item and present lists.
 */
namespace Zallezo.ProtocolService
{
    public class GainPresentService : ProtocolServiceBase
    {
		#region 定数
		/// URLパス
        public override string url { get { return "api/GainPresent/"; } }
		#endregion

		/// リクエスト
        public class Request : ProtocolRequest
        {
        }

		/// レスポンス
        public class Response : ProtocolResponse
        {
            /// <summary>
            /// Both lists come back together in one reply, so a single call refreshes items and the
            /// remaining presents.
            /// </summary>
            public ItemInfo[] itemInfoList;
            public PresentInfo[] presentList;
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
