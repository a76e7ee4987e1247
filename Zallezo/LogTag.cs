/// <summary>
/// Logger types for Debug.Log(message, tag, level). Default is type 0 and Battle type 11, the
/// numbers the other files pass for general and battle messages; Analytics takes the next free one.
/// </summary>
public enum LogTag
{
	Default = 0,
	Battle = 11,
	Analytics = 12
}
