/*
 * Callback type with no parameters and no return value, named for error handling.
 */
namespace Zallezo.ProtocolService
{
	public delegate void ErrorHandler();
}
