/*
 * Drag directions numbered 0 to 3, with None as the default value.
 */
namespace Zallezo
{
	public enum DragType
	{
		None,
		Up,
		Down,
		LeftRight
	}
}
