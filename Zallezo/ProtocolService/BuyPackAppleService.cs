/*
 * Sends a transaction ID to api/BuyPackApple/ in payId, and the reply adds packnum to the common
 * fields.
 */
namespace Zallezo.ProtocolService
{
    /* 課金アイテム購入通信（アップル） */
    public class BuyPackAppleService : ProtocolServiceBase
    {
		#region 定数
        public override string url { get { return "api/BuyPackApple/"; } }
 		#endregion // 定数

		/// リクエスト
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// Unlike BuyPackService, this request has no buyer ID, item ID or payment type fields;
            /// only payId is added to the defaults.
            /// </summary>
            public string payId; // トランザクションID
        }

		/// レスポンス
        public class Response : ProtocolResponse
        {
            public int packnum;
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
