/*
 * Rim material kinds numbered 0 (None) to 5 (Removing).
 */
namespace Zallezo
{
	public enum RimMatType
	{
		None,
		Selectable,
		Selected,
		Actor,
		GuardSelectable,
		Removing
	}
}
