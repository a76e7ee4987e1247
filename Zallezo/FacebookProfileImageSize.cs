/// <summary>
/// Profile picture size names; ToString gives the lowercase name, e.g. "large".
/// </summary>
public enum FacebookProfileImageSize
{
	large,
	normal,
	small,
	square,
}
