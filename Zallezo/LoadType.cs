/*
 * Load modes numbered 0 to 2; Manual is the default value.
 */
namespace Zallezo
{
	public enum LoadType
	{
		Manual,
		Auto,
		Tutorial
	}
}
