/*
 * Reads the app's versionName from the Android package manager through JNI, caches it in a static
 * field, and can turn it into a single integer for comparisons.
 */
using UnityEngine;

namespace Zallezo {
	public class AppVersionChecker
	{
		private static string version = string.Empty;

		/// <summary>
		/// A non-empty cached value is returned as is; an empty result leaves the cache empty, so
		/// the JNI lookup runs again on the next call.
		/// </summary>
		public static string GetVersion()
		{
			if (!string.IsNullOrEmpty(version))
			{
				return version;
			}
			
			SetVersion();
			return version;
		}

		/// <summary>
		/// Weights major, minor and patch as 10000, 100 and 1, so "1.2.3" gives 10000 + 200 + 3 =
		/// 10203. Parts past the third are ignored, and int.Parse throws on any non-numeric part,
		/// including an empty version string.
		/// </summary>
		public static int GetVersionInt()
		{
			int versionNum = 0;
			string tmpVersion = GetVersion();
			string[] versions = tmpVersion.Split('.');
			if (versions.Length >= 1)
			{
				versionNum += int.Parse(versions[0])*10000;
			}
			if (versions.Length >= 2)
			{
				versionNum += int.Parse(versions[1])*100;
			}
			if (versions.Length >= 3)
			{
				versionNum += int.Parse(versions[2]);
			}
			return versionNum;

		}

		private static void SetVersion()
		{
			AndroidJavaClass up = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			
			AndroidJavaObject currentActivity   = up.GetStatic<AndroidJavaObject> ("currentActivity");
			AndroidJavaObject appctx            = currentActivity.Call<AndroidJavaObject> ("getApplicationContext");     
			AndroidJavaObject pm                = appctx.Call<AndroidJavaObject> ("getPackageManager");   
			AndroidJavaObject packageInfo       = pm.Call<AndroidJavaObject>("getPackageInfo", 
			                                                                 appctx.Call<string>("getPackageName"), 
			                                                                 pm.GetStatic <int> ("GET_ACTIVITIES"));     
			version = packageInfo.Get <string> ("versionName");
		}
	}
}
