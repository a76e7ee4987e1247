using System.Threading;

namespace Zallezo
{
	/// <summary>
	/// Init, called once from ApplicationCore.Start, takes note of the engine's main thread: the
	/// one thread that may touch engine objects, unlike the pool threads that file and socket work
	/// runs on.
	/// </summary>
	public static class ThreadUtil
	{
		static Thread mainThread;

		public static void Init()
		{
			mainThread = Thread.CurrentThread;
		}
	}
}
