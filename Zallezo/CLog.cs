namespace Zallezo
{
	/// <summary>
	/// Client log. Log and LogError always reach the engine log; Net logs socket traffic under
	/// Logger type 1, the type SocketManager logs under, and NetError always logs as an error.
	/// </summary>
	public static class CLog
	{
		const int NET_TYPE = 1;

		public static void Log(object message)
		{
			Debug.Log(message);
		}

		public static void LogError(object message)
		{
			Debug.LogError(message);
		}

		public static void Net(object message)
		{
			Debug.Log(message, NET_TYPE, 1);
		}

		public static void NetError(object message)
		{
			Debug.LogError(message);
		}
	}
}
