/*
 * Upper kinds: None 0, Upper 1 and Lower 2.
 */
namespace Zallezo
{
	public enum UpperType
	{
		None,
		Upper,
		Lower
	}
}
