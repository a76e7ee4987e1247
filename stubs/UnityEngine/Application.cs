// Stands in for the engine's Application (levels, paths, platform, log callback), AsyncOperation and the related enums.
using System;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
	}
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish,
		Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;
		internal bool additive;
		internal float progressValue;
		internal bool done;
		public bool isDone { get { return done; } }
		public float progress { get { return progressValue; } }
		public bool allowSceneActivation { get; set; } = true;
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		static LogCallback logHandler;
		internal static int loadedLevelValue = -1;

		public static int loadedLevel { get { return loadedLevelValue; } }
		public static void LoadLevel(string name) { StandIn.RequestLoad(name, false, false); }
		public static void LoadLevel(int index) { LoadLevel(StandIn.SceneName(index) ?? index.ToString()); }
		public static void LoadLevelAdditive(string name) { StandIn.RequestLoad(name, true, false); }
		public static AsyncOperation LoadLevelAsync(string name) { return StandIn.RequestLoad(name, false, true); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return StandIn.RequestLoad(name, true, true); }

		public static string persistentDataPath { get { return StandIn.persistentDataPath; } }
		public static RuntimePlatform platform
		{
			get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : (OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer); }
		}
		/// <summary>
		/// The reachability is fixed to the local-network value here, whatever the machine's
		/// connection; Unity reports the device's actual reachability.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		// The language of the machine's culture (English for the invariant culture).
		public static SystemLanguage systemLanguage
		{
			get
			{
				System.Globalization.CultureInfo c = System.Globalization.CultureInfo.CurrentUICulture;
				if (c.Name.StartsWith("zh")) return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
				string n = c.TwoLetterISOLanguageName == "iv" ? "English" : c.EnglishName.Split(' ')[0];
				SystemLanguage l;
				return Enum.TryParse(n, out l) ? l : SystemLanguage.Unknown;
			}
		}
		public static int targetFrameRate { get; set; } = -1;

		/// <summary>
		/// The address is written to standard output and nothing is opened; Unity opens it in the
		/// system's browser or handler.
		/// </summary>
		public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }

		public static void RegisterLogCallback(LogCallback handler) { logHandler = handler; }

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			LogCallback h = logHandler;
			if (h == null) return;
			try { h(condition, stackTrace, type); }
			catch (Exception e) { Console.Out.WriteLine("Exception in log callback: " + e); }
		}

		internal static void ResetForTests()
		{
			logHandler = null;
			loadedLevelValue = -1;
			targetFrameRate = -1;
		}
	}
}
