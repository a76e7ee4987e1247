/*
 * Deletes the deck named by deckId through api/DeckDelete/. Success shows only in the common
 * result and status fields.
 */
using UnityEngine;

namespace Zallezo.ProtocolService
{
    public class DeckDeleteService : ProtocolServiceBase
    {
		#region 定数
        public override string url { get { return "api/DeckDelete/"; } }
 		#endregion // 定数

		/// リクエスト
        public class Request : ProtocolRequest
        {
            public int deckId; //削除するデッキID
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
        /// ProtocolManager unpacks into this empty Response, so only the base class fields get
        /// values.
        /// </summary>
        public override ProtocolResponse responseObject { get { return response;} set { response = value as Response; } }
 		#endregion // プロパティ
    }
}
