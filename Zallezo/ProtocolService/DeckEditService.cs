/*
 * Saves a deck through api/DeckEdit/. The ID, name, champion master ID and card list go up, and
 * the reply returns the deck list.
 */
using System.Collections.Generic;

namespace Zallezo.ProtocolService
{
    //デッキ編集通信
    public class DeckEditService : ProtocolServiceBase
    {
		#region 定数
        public override string url { get { return "api/DeckEdit/"; } }
 		#endregion // 定数

		/// リクエスト
        public class Request : ProtocolRequest
        {
            public int deckId; //編集するデッキID
            public string deckName; //デッキ名
            public int championMid; //登録したいチャンピオンマスターID。無登録：0
			/// エントリーする絵文字リスト
            public List<SendCardData> cardInfoList = new List<SendCardData>();
        }

		/// レスポンス
        public class Response : ProtocolResponse
        {
            /// デッキ情報
            public List<DeckInfo> deckInfoList;
        }

		#region データ
        /// <summary>
        /// A new request starts with an empty cardInfoList rather than null, so callers can add
        /// entries without creating the list.
        /// </summary>
        public Request request = new Request();
        public Response response = new Response();
 		#endregion // データ

		#region プロパティ
        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response;} set { response = value as Response; } }
 		#endregion // プロパティ
    }
}
