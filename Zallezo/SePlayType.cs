/*
 * Sound play modes: Once is 0 and the default value, and Loop is 1.
 */
namespace Zallezo
{
	public enum SePlayType
	{
		Once,
		Loop
	}
}
