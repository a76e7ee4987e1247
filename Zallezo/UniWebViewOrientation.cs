/// <summary>
/// Web view orientations: Portrait is 0 and the default value, and LandScape is 1.
/// </summary>
public enum UniWebViewOrientation
{
	Portrait,
	LandScape
}
