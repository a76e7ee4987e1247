/*
 * Window kinds numbered 0 (Shop) to 6 (Match); Shop is the default value.
 */
namespace Zallezo
{
	public enum WindowPattern
	{
		Shop,
		Friend,
		Message,
		UserDetail,
		Other,
		BlackList,
		Match
	}
}
