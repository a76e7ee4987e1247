/// <summary>
/// Levels for Debug.Log(message, tag, level); Logger shows a message whose level is at least
/// Logger.logLevel. VERBOSE is the level 1 the other files pass for ordinary messages, ERROR the
/// level 2 that ProtocolManager gives its failures.
/// </summary>
public enum LogLevel
{
	VERBOSE = 1,
	ERROR = 2
}
