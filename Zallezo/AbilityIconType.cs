/*
 * Kinds of ability icon: None 0, Static 1, Activated 2, and Both 3, which equals Static |
 * Activated.
 */
namespace Zallezo
{
	public enum AbilityIconType
	{
		None,
		Static,
		Activated,
		Both
	}
}
