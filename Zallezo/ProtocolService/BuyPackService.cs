/*
 * Sends a purchase record to api/BuyPack/ with the buyer ID, transaction ID, item ID and payment
 * type. The reply returns packnum.
 */
namespace Zallezo.ProtocolService
{
    /* 課金アイテム購入通信 */
    public class BuyPackService : ProtocolServiceBase
    {
		#region 定数
        public override string url { get { return "api/BuyPack/"; } }
        /// 支払い方法：アップル
        public static readonly int TYPE_APPLE = 1;
        /// 支払い方法：グーグル
        public static readonly int TYPE_GOOGLE = 2;
 		#endregion // 定数

		/// リクエスト
        public class Request : ProtocolRequest
        {
            /// <summary>
            /// buyuid is sent in the body, even though ProtocolManager also sends the stored user
            /// ID as a header.
            /// </summary>
            public int buyuid; // 購買者のユーザーID
            public string payId; // 購入履歴に記録してあるトランザクションID
            public string itemId; // 購入したアイテムのID
            /// <summary>
            /// Set from TYPE_APPLE or TYPE_GOOGLE above, which hold the same values BuyItemService
            /// uses for payType.
            /// </summary>
            public int type; // 支払い方法 (1：アップル 2：グーグル)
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
