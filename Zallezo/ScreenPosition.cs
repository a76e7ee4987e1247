/// <summary>
/// Nine screen positions numbered row by row, so value / 3 gives the row and value % 3 the column;
/// LowerMiddle, 7, gives row 2, column 1.
/// </summary>
public enum ScreenPosition
{
	UpperLeft,
	UpperMiddle,
	UpperRight,
	Left,
	Middle,
	Right,
	LowerLeft,
	LowerMiddle,
	LowerRight
}
