/*
 * Describes the api/Account/ call. Request adds the device field to the shared ProtocolRequest
 * defaults, and Response adds id and qualityFlag to the common reply fields.
 */
namespace Zallezo.ProtocolService
{
    public class AccountService : ProtocolServiceBase
    {
        public override string url { get { return "api/Account/"; } }

        public class Request : ProtocolRequest
        {
            public string device; // 機種
        }
        public class Response : ProtocolResponse
        {
            public string id; // アプリ内ユーザーID
            /// <summary>
            /// 初心者BAN警告フラグ
            /// </summary>
            public int qualityFlag;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override ProtocolRequest requestObject { get { return request; } }
        /// <summary>
        /// ProtocolManager clears userId and sessionId before sending this service, so the call
        /// carries neither header.
        /// </summary>
        public override ProtocolResponse responseObject { get { return response;} set { response = value as Response; } }
    }
}
