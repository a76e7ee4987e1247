using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// Fetches asset bundles from the asset server and keeps the loaded ones by path and version.
	/// A bundle path "Texture/card/c001" is fetched from
	/// "&lt;SVR_URL&gt;/&lt;TARGET_DEVICE&gt;/Texture/card/c001.unity3d".
	/// </summary>
	public class AssetBundleManager
	{
		/// <summary>
		/// At most this many downloads run at once (see CheckDownloadLimit).
		/// </summary>
		private const int DOWNLOAD_LIMIT = 5;

		private static Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();
		private static List<string> downloading = new List<string>();

		/// <summary>
		/// The asset server that GameStart names (ApplicationModel.assetBundleUrl), without a
		/// trailing slash.
		/// </summary>
		public static string SVR_URL {
			get {
				ApplicationModel model = MonoBehaviourSingleton<ApplicationModel>.Instance;
				if (model == null || model.assetBundleUrl == null) {
					return string.Empty;
				}
				return model.assetBundleUrl.TrimEnd('/');
			}
		}

		/// <summary>
		/// The folder of the bundles built for this player.
		/// </summary>
		public static string TARGET_DEVICE {
			get {
#if UNITY_ANDROID
				return "Android";
#elif UNITY_IPHONE
				return "iOS";
#else
				return "Standalone";
#endif
			}
		}

		/// <summary>
		/// The kept bundle, or null when it has not been downloaded.
		/// </summary>
		public static AssetBundle getAssetBundle(string assetName, int version)
		{
			AssetBundle bundle;
			bundles.TryGetValue(Key(assetName, version), out bundle);
			return bundle;
		}

		public static IEnumerator downloadAssetBundle(string assetName, int version)
		{
			return Download(assetName, version, null, true);
		}

		/// <summary>
		/// errorCallback runs when the download fails.
		/// </summary>
		public static IEnumerator downloadAssetBundle(string assetName, int version, Action errorCallback)
		{
			return Download(assetName, version, errorCallback, true);
		}

		/// <summary>
		/// With useCache false the bundle is fetched from the server each time rather than through
		/// the versioned bundle cache.
		/// </summary>
		public static IEnumerator downloadAssetBundle(string assetName, int version, bool useCache)
		{
			return Download(assetName, version, null, useCache);
		}

		/// <summary>
		/// Waits until fewer than DOWNLOAD_LIMIT downloads are running.
		/// </summary>
		public static IEnumerator CheckDownloadLimit()
		{
			while (downloading.Count >= DOWNLOAD_LIMIT) {
				yield return null;
			}
		}

		public static void UnloadAllBundles()
		{
			foreach (AssetBundle bundle in bundles.Values) {
				if (bundle != null) {
					bundle.Unload(false);
				}
			}
			bundles.Clear();
		}

		private static string Key(string assetName, int version)
		{
			return assetName + "@" + version;
		}

		private static IEnumerator Download(string assetName, int version, Action errorCallback, bool useCache)
		{
			string key = Key(assetName, version);
			// A second request for a bundle already on its way waits for the first one.
			while (downloading.Contains(key)) {
				yield return null;
			}
			if (bundles.ContainsKey(key)) {
				yield break;
			}

			downloading.Add(key);
			string url = SVR_URL + "/" + TARGET_DEVICE + "/" + assetName + ".unity3d";
			WWW www = useCache ? WWW.LoadFromCacheOrDownload(url, version) : new WWW(url);
			while (!www.isDone) {
				yield return null;
			}
			if (!string.IsNullOrEmpty(www.error)) {
				Debug.LogWarning("asset bundle " + url + " not fetched: " + www.error);
				if (errorCallback != null) {
					errorCallback();
				}
			}
			else {
				bundles[key] = www.assetBundle;
			}
			www.Dispose();
			downloading.Remove(key);
		}
	}
}
