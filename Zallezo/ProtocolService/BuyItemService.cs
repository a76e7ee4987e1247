/*
 * Sends a purchase to api/BuyItem/. The request carries the signature and responseData strings,
 * the product, the payment type, the price and the payment state, and the reply returns the
 * player's item list.
 */
using System.Collections.Generic;

namespace Zallezo.ProtocolService
{
    /* アイテム購入通信 */
    public class BuyItemService : ProtocolServiceBase
    {
		#region 定数
        public override string url { get { return "api/BuyItem/"; } }
		/// 支払い方法：アップル
        public static readonly int TYPE_APPLE = 1;
		/// 支払い方法：グーグル
        public static readonly int TYPE_GOOGLE = 2;
        #endregion // 定数

		/// リクエスト
        public class Request : ProtocolRequest
        {
            public string signature;
            public string responseData;
            public string productId; // アイテムID
            public int payType; // 支払い方法 1=Apple 2=Google
            /// <summary>
            /// price is sent as a string, not as a number.
            /// </summary>
            public string price;
            public int payFlag; // 課金状態
            /*
            1:正常購入完了
            2:承認待ち状態
            3:取引中止状態
            4:システムエラー状態
            100:iPhone販売停止中
            */
        }

        /// レスポンス
        public class Response : ProtocolResponse
        {
            public List<ItemInfo> itemInfoList;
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
