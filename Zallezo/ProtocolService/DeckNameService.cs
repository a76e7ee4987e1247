/*
 * Renames the deck given by deckId to deckName through api/DeckName/. Unlike DeckEditService, it
 * sends no cards or champion.
 */
using UnityEngine;

namespace Zallezo.ProtocolService
{
    public class DeckNameService : ProtocolServiceBase
    {
		#region 定数
		/// URLパス
        public override string url { get { return "api/DeckName/"; } }
 		#endregion // 定数

		/// リクエスト
        public class Request : ProtocolRequest
        {
            public int deckId; // 編集するデッキID
            public string deckName; // 新しいデッキ名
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
        /// Response adds no fields, so callers read result and status from the base class.
        /// </summary>
        public override ProtocolResponse responseObject { get { return response;} set { response = value as Response; } }
 		#endregion // プロパティ
    }
}
