// Stands in for the engine's Time: advanced by StandIn.Frame.
namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale
		{
			get { return scale; }
			set { scale = value < 0f ? 0f : value; }
		}

		internal static void Advance(float dt)
		{
			if (dt < 0f) dt = 0f;
			frameCount++;
			// Real time advances by the frame step here, not by the wall clock as in Unity.
			realtimeSinceStartup += dt;
			deltaTime = dt * scale;
			time += deltaTime;
		}
		internal static void Reset()
		{
			scale = 1f;
			time = deltaTime = realtimeSinceStartup = 0f;
			frameCount = 0;
		}
	}
}
