/*
 * Singleton that loads textures, materials, audio, models, language CSV, master data and shaders
 * from asset bundles through AssetBundleManager. Each loader asks GetVersion for the path's
 * version, takes the bundle if the manager already holds it, and otherwise downloads it and asks
 * again. Versions come from listAsset, which DownloadManagerData fills from a server XML list, so
 * that call must run first or every path resolves to version 1. Texture, material and model loads
 * for the same path are coalesced: the first request downloads and later requests only queue their
 * receiver. Audio loads instead drop a repeated request. OnDestroy unloads all bundles.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Zallezo;

using System.IO;

using System.Xml;

using Zallezo.csv;

namespace Zallezo {
public class AssetsBundleObj : MonoBehaviourSingleton<AssetsBundleObj>{

	/// <summary>
	/// list_version read from the asset list XML by DownloadManagerData.
	/// </summary>
	public int listver = 0;

	/// <summary>
	/// Keyed by asset path. A key is present only while that texture is loading, and its list holds
	/// every GameObject waiting for the result.
	/// </summary>
	private Dictionary<string, List<GameObject>> listTextureWait = new Dictionary<string, List<GameObject>>();
	/// <summary>
	/// Paths whose audio is currently loading. A second request for one of them returns at once.
	/// </summary>
	List<string> audioWait = new List<string>();
	private Dictionary<string, List<DrawnPermanent>> listPermanentModelWait = new Dictionary<string, List<DrawnPermanent>>();
	private Dictionary<string, List<GameObject>> listMaterialWait = new Dictionary<string, List<GameObject>>();

	private AssetBundle shaderAB = null;

	public int bundleRefLimit = 5;


	[Serializable]
	public class OptionAssets{
		public Material grayStoneMat;
	}

	public OptionAssets optionAssets = new OptionAssets();


	/// <summary>
	/// Asset path to version and load type, rebuilt by DownloadManagerData and read by GetVersion.
	/// </summary>
	public Dictionary<string,AssetListData> listAsset{get;set;}

	public WWW currentWWW{get;set;}
	/// <summary>
	/// Progress counter for DownloadAllResource. It starts at 1 and rises as each download
	/// finishes, so with 10 resources it ends at 11.
	/// </summary>
	public int currentIndex{get;set;}

	public override void Awake(){
		base.Awake();


		// Created here so GetVersion works, returning 1, even before the asset list has been
		// downloaded.
		listAsset = new Dictionary<string, AssetListData>();

	}

	/// <summary>
	/// Starts the load without waiting. The texture reaches obj later through a SetImage message.
	/// </summary>
	public void LoadTextureBundle(string assetPath, GameObject obj){
		StartCoroutine(DownloadTextureBundle(assetPath, obj));
	}

	public IEnumerator DownloadTextureBundle(string assetPath, GameObject obj){
		Texture2D _texture = null;
		int version = GetVersion(assetPath);

		//++ テクスチャ重複取得対策
		if(!listTextureWait.ContainsKey(assetPath)){
			// The requester registers itself before the coroutine yields for the download, so
			// requests for the same path made meanwhile take the else branch and join this list.
			AssetBundle bundle = AssetBundleManager.getAssetBundle(assetPath, version);

			List<GameObject> listTex = new List<GameObject>();
			listTex.Add(obj);
			listTextureWait.Add(assetPath, listTex);

			if(!bundle)
			{	
				yield return StartCoroutine(AssetBundleManager.downloadAssetBundle(assetPath, version));
				bundle = AssetBundleManager.getAssetBundle(assetPath, version);
			}

			string name = Path.GetFileName(assetPath);
			// The asset name is the last path segment. _texture is null when the bundle or asset
			// is missing, and waiting objects still receive SetImage with null.
			_texture = bundle != null ? bundle.Load(name) as Texture2D : null;
			
			if(!_texture){
				Debug.LogWarning("not found asset "+name+" in AssetsBundle");
			}

			//++ 取得重なりが発生した場合、listTextureWaitに積まれているGameObjectにすべて適用する
			foreach(GameObject objTex in listTextureWait[assetPath]){
				// Destroyed GameObjects compare equal to null in Unity and are skipped. Inactive
				// ones are activated before the message is sent.
				if(objTex == null){
					continue;
				}

				if(!objTex.activeInHierarchy){
					objTex.SetActive(true);
				}

				objTex.SendMessage("SetImage",_texture,SendMessageOptions.DontRequireReceiver);
			}
			// Clearing the key lets a later request for this path start a new load, which then
			// finds the bundle in the manager's cache.
			listTextureWait.Remove(assetPath);
		}else{
			// Only queued here. The coroutine already loading this path delivers the texture.
			listTextureWait[assetPath].Add(obj);
		}
	}



	/// マテリアルバンドル取得
	public void LoadMaterialBundle(string assetPath, GameObject obj){
		StartCoroutine(DownloadMaterialBundle(assetPath, obj));
	}
	
	/// マテリアル・バンドル取得
	public IEnumerator DownloadMaterialBundle(string assetPath, GameObject obj){

		int version = GetVersion(assetPath);
		
		//++ マテリアル重複取得対策
		if(!listMaterialWait.ContainsKey(assetPath)){
			AssetBundle bundle = AssetBundleManager.getAssetBundle(assetPath, version);

			List<GameObject> listMat = new List<GameObject>();
			listMat.Add(obj);
			listMaterialWait.Add(assetPath, listMat);

			if(!bundle)
			{	
				yield return StartCoroutine(AssetBundleManager.downloadAssetBundle(assetPath, version));
				bundle = AssetBundleManager.getAssetBundle(assetPath, version);
			}

			string name = Path.GetFileName(assetPath);
			Material mat = bundle != null ? bundle.Load(name) as Material : null;
			
			if(!mat){
				Debug.LogWarning("not found asset "+name+" in AssetsBundle");
			}

			//++ 取得重なりが発生した場合、listMaterialWaitに積まれているGameObjectにすべて適用する
			foreach(GameObject objMat in listMaterialWait[assetPath]){
				if(objMat == null){
					continue;
				}
				
				objMat.SendMessage("SetMaterial",mat,SendMessageOptions.DontRequireReceiver);
			}

			listMaterialWait.Remove(assetPath);
		}else{
			listMaterialWait[assetPath].Add(obj);
		}
		
	}



	/// BGMバンドル取得
	public IEnumerator DownloadBgmBundle(string asset, string assetPath, Dictionary<BgmPattern, AudioClip> bgmList, BgmPattern pattern){
		// A repeated request while this path is loading writes nothing, so only the first caller's
		// dictionary and pattern receive the clip.
		if(audioWait.Contains(assetPath)){
			yield break;
		}
		audioWait.Add(assetPath);
		
		int version = GetVersion(assetPath);
		AssetBundle bundle = AssetBundleManager.getAssetBundle(assetPath,version);
		if(!bundle)
		{	
			yield return StartCoroutine(AssetBundleManager.downloadAssetBundle(assetPath,version));
			bundle = AssetBundleManager.getAssetBundle(assetPath,version);
		}
		
		string name = Path.GetFileName(assetPath);
		// With no bundle the entry is left untouched. A bundle without a clip of that name stores
		// null for the pattern.
		if(bundle != null){
			bgmList[pattern] = bundle.Load(name) as AudioClip;
		}

		audioWait.Remove(assetPath);

	}


	/// SEバンドル取得
	public IEnumerator DownloadSeBundle(string asset, string assetPath, Dictionary<SePattern, AudioClip> seList, SePattern pattern){
		// Same flow as DownloadBgmBundle, writing into the sound-effect dictionary instead.
		if(audioWait.Contains(assetPath)){
			yield break;
		}
		audioWait.Add(assetPath);

		int version = GetVersion(assetPath);
		AssetBundle bundle = AssetBundleManager.getAssetBundle(assetPath, version);
		if(!bundle)
		{	
			yield return StartCoroutine(AssetBundleManager.downloadAssetBundle(assetPath, version));
			bundle = AssetBundleManager.getAssetBundle(assetPath, version);
		}
		
		string name = Path.GetFileName(assetPath);
		if(bundle != null){
			seList[pattern] = bundle.Load(name) as AudioClip;
		}
		
		audioWait.Remove(assetPath);
	}



	public void LoadPermanentModelBundle(string assetPath, DrawnPermanent permanent){
		StartCoroutine(DownloadPermanentModelBundle(assetPath, permanent));
	}

	public IEnumerator DownloadPermanentModelBundle(string assetPath, DrawnPermanent permanent){

		int version = GetVersion(assetPath);
		// The bundle lookup happens before the wait check, so queued requests also query the
		// manager's cache.
		AssetBundle bundle = AssetBundleManager.getAssetBundle(assetPath, version);

		//++ モデル重複取得対策
		if(!listPermanentModelWait.ContainsKey(assetPath)){
			List<DrawnPermanent> listModel = new List<DrawnPermanent>();
			listModel.Add(permanent);
			listPermanentModelWait.Add(assetPath, listModel);
			
			if(!bundle)
			{	
				yield return StartCoroutine(AssetBundleManager.downloadAssetBundle(assetPath, version));
				bundle = AssetBundleManager.getAssetBundle(assetPath, version);
			}

			string name = Path.GetFileName(assetPath);
			GameObject modelAsset = bundle != null ? bundle.Load(name) as GameObject : null;
			if(!modelAsset){
				Debug.LogWarning("not found asset "+name+" in AssetsBundle");
			}


			//++ modelAssetの設定を行う


			//++ ParticleSmokeのデフォルトマテリアルの上書きと削除
			ParticleSystem part = modelAsset != null ? modelAsset.GetComponentInChildren<ParticleSystem>() : null;
			if(part != null){
				ParticleSystemRenderer pRender = (ParticleSystemRenderer)part.renderer;

				//+++ マテリアルのテクスチャと、マテリアルは削除する
				if(part.renderer != null){
					Resources.UnloadAsset(pRender.material.GetTexture("_MainTex"));
					Resources.UnloadAsset(pRender.material.GetTexture("_BumpMap"));
					UnityEngine.Object.Destroy(pRender.material);
				}

				//+++ lowの灰の置き換え
				pRender.material = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.crumbleStone;
			}


			//++ 取得重なりが発生した場合、listPermanentModelWaitに積まれているDrawnPermanentにすべて適用する
			foreach(DrawnPermanent dp in listPermanentModelWait[assetPath]){
				// DrawnPermanent entries whose GameObject has been destroyed are skipped, as are all when no model loaded.
				if(dp == null || modelAsset == null){
					continue;
				}

				dp.SetModel(modelAsset);
			}

			listPermanentModelWait.Remove(assetPath);
		}else{
			listPermanentModelWait[assetPath].Add(permanent);
		}

	}



	/// <summary>
	/// For each path and version pair, waits until CheckDownloadLimit lets another download start,
	/// then starts it without waiting for it to finish. Several downloads therefore overlap. This
	/// coroutine ends once the last one has started, so completion is tracked through currentIndex.
	/// </summary>
	public IEnumerator DownloadAllResource(Dictionary<string,int> resourceInfo,Action errorCallback){
		
		Debug.Log("all asset num: "+resourceInfo.Count);
		currentIndex = 1;
		foreach( KeyValuePair<string,int> info in resourceInfo ){
			string assetName = info.Key;
			int version = info.Value;
			
			//++ 同時最大ダウンロード数
			yield return StartCoroutine (AssetBundleManager.CheckDownloadLimit ());
			StartCoroutine(DownloadSigleResource(assetName, version, errorCallback));
		}
	}

	private IEnumerator DownloadSigleResource(string assetName, int version, Action errorCallback){
		// currentIndex rises only after this download coroutine returns.
		yield return StartCoroutine (AssetBundleManager.downloadAssetBundle (assetName, version, errorCallback));

		currentIndex ++;
	}

	/// Csvのダウンロード
	public IEnumerator DownloadLanguage(string assetName){
		

		int ver = GetVersion(assetName);
		AssetBundle bundle = AssetBundleManager.getAssetBundle (assetName, ver);
		if (! bundle) {
			yield return StartCoroutine (AssetBundleManager.downloadAssetBundle (assetName, ver));
			bundle = AssetBundleManager.getAssetBundle (assetName, ver);
		}
		
		if (bundle != null) {
			string name = Path.GetFileName (assetName);
			TextAsset asset = bundle.Load (name, typeof(TextAsset)) as TextAsset;
			if (asset != null) {

				Localization.LoadCSV(asset);
			}
		}
	}

	/// DLするデータベース
	public IEnumerator DownloadMasterData(string assetName){
		
		// Waits until LocalMasterManager finishes downloading the master CSV.
		yield return StartCoroutine(MonoBehaviourSingleton<LocalMasterManager>.Instance.DownloadMasterCsv(assetName));
	}



	/// 管理データ（アセットのリスト一覧）のダウンロード
	public IEnumerator DownloadManagerData(string assetName,int ver){
		// Cleared first, so a failed download leaves the map empty and GetVersion then returns 1
		// for every path.
		listAsset.Clear();
		
		// Builds SVR_URL, then TARGET_DEVICE, then assetName plus ".xml", joined with slashes.
		var txtURL   = AssetBundleManager.SVR_URL + "/" + AssetBundleManager.TARGET_DEVICE + "/" + assetName + ".xml";
		
		WWW www  = new WWW(txtURL);
		
		int progress = 0;
		Debug.Log("Downloading AssetBundleList.");
		while (!www.isDone) yield return null;
		
		if(!string.IsNullOrEmpty(www.error)) {
			Debug.Log(www.error);
			// 必ず配布しているので100%error出たらアウト
		}
		else
		{
			Debug.Log("Completed to download AssetBundleList.");
			XmlDocument xmlData = new XmlDocument();
			// Without a resolver the parser does not fetch external resources referenced by the
			// XML.
			xmlData.XmlResolver = null;
			xmlData.LoadXml(www.text);
			
			// Values go through Convert.ToInt16, so numbers outside the short range throw
			// OverflowException.
			listver = Convert.ToInt16(xmlData.SelectSingleNode("contents/list_version").InnerText);
			int shaderver = Convert.ToInt16(xmlData.SelectSingleNode("contents/common_shader_version").InnerText);
			
			// Stored for DownloadShader, which reads the shader version from PlayerPrefs rather
			// than from listAsset.
			PlayerPrefs.SetInt (PPKey.CommonShaderVer, shaderver);
			
			foreach( XmlNode node in xmlData.SelectNodes("contents/asset_data")) {
				
				string item       = node.SelectSingleNode("path").InnerText;
				int version       = Convert.ToInt16(node.SelectSingleNode("version").InnerText);
				int load_type = Convert.ToInt16(node.SelectSingleNode("load_type").InnerText);
				AssetListData alData = new AssetListData(version,load_type);
				
				// Dictionary.Add throws if the XML lists the same path twice.
				listAsset.Add(item, alData);
			}
		}
	}


	/// コモンシェーダー
	public IEnumerator DownloadShader(string assetName){
		// PlayerPrefs.GetInt returns 0 when no asset list has ever stored a shader version.
		int ver = PlayerPrefs.GetInt(PPKey.CommonShaderVer);

		AssetBundle bundle = AssetBundleManager.getAssetBundle(assetName, ver);
		if (! bundle) {
			yield return StartCoroutine(AssetBundleManager.downloadAssetBundle(assetName, ver, false));
			bundle = AssetBundleManager.getAssetBundle(assetName,ver);
		}

		if (bundle != null){
			LoadingCircle.PlayWithLoading(true);
			yield return new WaitForSeconds (0.2f);
			// Shows the loading indicator and waits 0.2 seconds, then loads every asset in the
			// bundle and warms all shaders. Any exception from these steps is discarded.
			try {
				bundle.LoadAll();
				Shader.WarmupAllShaders();
			}
			catch {
			}
		}
	}

	/// <summary>
	/// Returns the listed version, or 1 for a path missing from listAsset.
	/// </summary>
	public int GetVersion(string path){
		AssetListData list;
		listAsset.TryGetValue(path, out list);
		int val;
		if(list == null){
			val = 1;
		}else{
			val = list.version;
		}
		
		return val;
	}
	
	private void OnDestroy () {
		// Releases every bundle the manager holds when this singleton is destroyed.
		AssetBundleManager.UnloadAllBundles ();
	}
}
}
