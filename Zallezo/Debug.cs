using debugging;

/// <summary>
/// The game's own log front; it stands in front of the engine's UnityEngine.Debug for every file
/// of the global namespace or of Zallezo. Plain Log, LogWarning and LogError hand on to the engine's
/// log, so its log callbacks still fire; the forms with a type (or tag, or department) and a level go
/// through debugging.Logger's rules, so they show only for the types Logger.shownTypes holds.
/// </summary>
public static class Debug
{
	/// <summary>
	/// A department logs under the Logger type of its value: COMMON is type 0.
	/// </summary>
	public enum Department
	{
		COMMON
	}

	public static void Log(object message)
	{
		UnityEngine.Debug.Log(message);
	}

	public static void Log(object message, int type, int level = 1)
	{
		Logger.Log(message, type, level);
	}

	public static void Log(object message, Department department)
	{
		Logger.Log(message, (int)department);
	}

	public static void Log(object message, LogTag tag, LogLevel level)
	{
		Logger.Log(message, (int)tag, (int)level);
	}

	/// <summary>
	/// Logs under the given Logger type at the default level.
	/// </summary>
	public static void LT(object message, int type)
	{
		Logger.Log(message, type);
	}

	public static void LogWarning(object message)
	{
		UnityEngine.Debug.LogWarning(message);
	}

	public static void LogError(object message)
	{
		UnityEngine.Debug.LogError(message);
	}
}
