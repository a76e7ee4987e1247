/*
 * Protocol results: the RESULT_ codes run from 0 (RESULT_OK) to 8, plus RESULT_STATUS at 99.
 */
namespace Zallezo
{
	public enum ProtocolResultCode
	{
		RESULT_OK,
		RESULT_NG,
		RESULT_MAINTENANCE,
		RESULT_VERSION_LACK,
		RESULT_VERSION_OVER,
		RESULT_SESSION_NG,
		RESULT_SESSION_TIMEOUT,
		RESULT_PLATFORM,
		RESULT_BAN,
		RESULT_STATUS = 99,
		/// <summary>
		/// The Failed codes and RequstTimeout form a separate block that runs from 1000 to 1005.
		/// </summary>
		FailedParseRequest = 1000,
		FailedConnection,
		FailedCommunication,
		FailedParseUniCodeResponse,
		FailedParseResponse,
		RequstTimeout
	}
}
