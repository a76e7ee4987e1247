/*
 * Contract for parsers that take a byte array, with or without a Header, and expose their result
 * through parsed as an untyped object that callers must cast.
 */
namespace Zallezo.parser
{
	public interface ISocketParser
	{
		void parse(byte[] data, Header header);

		void parse(byte[] data);

		object parsed
		{
			get;
		}
	}
}
