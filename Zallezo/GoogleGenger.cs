/// <summary>
/// Gender values with explicit numbers 0 to 2; the default value 0 is Female.
/// </summary>
public enum GoogleGenger
{
	Female = 0,
	Male = 1,
	Unknown = 2
}
