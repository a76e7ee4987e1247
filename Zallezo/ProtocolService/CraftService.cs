/*
 * Sends a craft action to api/Craft/ for the master ID in mid, with a craftType, and reads dust
 * from the reply.
 */
namespace Zallezo.ProtocolService
{
    //クラフト通信（強化）
    public class CraftService : ProtocolServiceBase
    {
        public override string url { get { return "api/Craft/"; } }

        public class Request : ProtocolRequest
        {
            public int mid;
            /// <summary>
            /// craftType is passed through as an integer; this class gives it no named values.
            /// </summary>
            public int craftType;
        }
        public class Response : ProtocolResponse
        {
            public int dust;
        }

        public Request request = new Request();
        public Response response = new Response();

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response;} set { response = value as Response; } }
    }
}
