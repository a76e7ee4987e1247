/*
 * Holds one public ProtocolServiceBase reference, null until a caller assigns it.
 */
using Zallezo.ProtocolService;

namespace Zallezo
{
    public class ErrorRequest
    {
        public ProtocolServiceBase service = null;
    }
}
