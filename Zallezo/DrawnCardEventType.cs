/*
 * Card input and effect events; the first six match DrawnCommonEventType by name and number, 0 to
 * 5.
 */
namespace Zallezo
{
	public enum DrawnCardEventType
	{
		Click,
		DoubleClick,
		Press,
		Drag,
		Release,
		Hold,
		OnHover,
		OutHover,
		ChangeTarget,
		FinishAbilityEffect,
		FinishInit,
		TouchUp,
		OnTarget,
		NotOnTarget,
		DragOver,
		DragOut
	}
}
