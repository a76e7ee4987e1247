using System.Collections;
using System.Collections.Generic;

namespace Zallezo
{
	/// <summary>
	/// The screen after login (SSType.Loading): fetches the asset bundle list and the bundles it
	/// marks for loading at start (LoadType.Auto), then the master data from GameStart's
	/// masterCsvUrl, and goes on to the main menu.
	/// </summary>
	public class LoadingSubScene : SubScene
	{
		private const string ASSET_LIST_NAME = "AssetBundleList";

		public override void StartUI()
		{
			base.StartUI();
			StartCoroutine(CoLoad());
		}

		private IEnumerator CoLoad()
		{
			ApplicationModel model = MonoBehaviourSingleton<ApplicationModel>.Instance;
			AssetsBundleObj abo = MonoBehaviourSingleton<AssetsBundleObj>.Instance;
			LoadingCircle.Play(true);

			if (!string.IsNullOrEmpty(model.assetBundleUrl))
			{
				yield return StartCoroutine(abo.DownloadManagerData(ASSET_LIST_NAME, abo.listver));

				Dictionary<string, int> resources = new Dictionary<string, int>();
				foreach (KeyValuePair<string, AssetListData> asset in abo.listAsset)
				{
					if (asset.Value.load_type == (int)LoadType.Auto)
					{
						resources.Add(asset.Key, asset.Value.version);
					}
				}
				yield return StartCoroutine(abo.DownloadAllResource(resources, null));
				// DownloadAllResource returns before the last downloads end; currentIndex passes the
				// count once every one has.
				while (abo.currentIndex <= resources.Count)
				{
					yield return null;
				}
			}

			if (!string.IsNullOrEmpty(model.masterCsvUrl))
			{
				yield return StartCoroutine(abo.DownloadMasterData(model.masterCsvUrl));
			}

			LoadingCircle.Stop(true);
			ChangeSubScene(SSType.MainMenu);
		}
	}
}
