// Stands in for the engine's Handheld (movies), Social (the platform's sign-in: no one is signed in here) and the
// UnityEngine.UI namespace that some files import without using.
using System;

namespace UnityEngine
{
	public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }

	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			Console.Out.WriteLine("PlayFullScreenMovie: " + path);
			return false;
		}
	}

	public static class Social
	{
		static readonly SocialPlatforms.ILocalUser user = new LocalUser();
		public static SocialPlatforms.ILocalUser localUser { get { return user; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (callback != null) callback(false);
		}

		class LocalUser : SocialPlatforms.ILocalUser
		{
			public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine.UI
{
	// Only so that `using UnityEngine.UI;` resolves; the files that import it use none of its types.
	internal static class NamespaceAnchor { }
}
