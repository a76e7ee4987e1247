/*
 * CardDetailService asks api/CardDetail/ about the master ID in mid. Its Response adds nothing to
 * the common fields.
 */
namespace Zallezo.ProtocolService
{
    public class CardDetailService : ProtocolServiceBase
    {
        public override string url { get { return "api/CardDetail/"; } }

        public class Request : ProtocolRequest
        {
            public int mid; //情報を見たいマスター絵文字ID
        }
        public class Response : ProtocolResponse
        {
        }

        public Request request = new Request();
        public Response response = new Response();

        public override ProtocolRequest requestObject { get { return request; } }
        public override ProtocolResponse responseObject { get { return response;} set { response = value as Response; } }
    }
}

/// <summary>
/// CitemInfo and CmapInfo sit in the global namespace, outside the namespace block above, and
/// CardDetailService does not use them.
/// </summary>
public class CitemInfo {
	public int type;
	public int x;
	public int y;
}
public class CmapInfo {
	public int[] lengthX;
	public int lengthY;
	public CitemInfo[] itemInfo;
}
