/*
 * Publish kinds numbered 0 to 2; Develop is the default value.
 */
namespace Zallezo
{
	public enum PublishType
	{
		Develop,
		Public,
		Release
	}
}
