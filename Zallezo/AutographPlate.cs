/*
 * Loads a creator's signature material onto the autograph renderer through the asset bundle
 * loader, using an "Autograph/" key built from the creator's signature.
 */
using UnityEngine;
using System;
using Zallezo;

namespace Zallezo
{
public class AutographPlate : MonoBehaviour {
	[Serializable]
	public class Widgets
	{
		public Renderer rendAutograph;		// サイン
	}
	public Widgets wgt;
	
	public virtual void LoadMaterial(int creatorId)
	{
		// Exits without loading when no renderer is assigned or the creator has no signature.
		if (wgt.rendAutograph == null){return;}

		AssetsBundleObj bundle = MonoBehaviourSingleton<AssetsBundleObj>.Instance;
		CreatorInfo creator = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetCreatorInfo(creatorId);
		if (string.IsNullOrEmpty(creator.signature)){
			return;
		}
		//サイン読み込み
		string key = "Autograph/" + creator.signature;
		bundle.LoadMaterialBundle(key, this.gameObject);
	}

	/// <summary>
	/// Assumes rendAutograph is assigned; nothing here checks it.
	/// </summary>
	public virtual void SetMaterial(Material mat)
	{
		wgt.rendAutograph.material = mat;
	}
}
}
