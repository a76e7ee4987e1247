/*
 * Login kinds: NONE is -1, so the default value 0 is Default rather than NONE.
 */
namespace Zallezo
{
	public enum LoginType
	{
		NONE = -1,
		Default,
		Facebook,
		Twitter,
		Google
	}
}
