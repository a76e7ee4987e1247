/*
 * Clears the MeshRenderer's materials in Awake and passes a fresh instance of each matList
 * material to renderer.AddMaterial in list order. Lookups by key rely on renderer slot i matching
 * matList[i]. ready turns true on the first Update.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zallezo {
	/// <summary>
	/// 実行時にマテリアルを入れ替える為にまとめておくもの
	/// </summary>
	[RequireComponent(typeof(MeshRenderer))]
	public class MaterialPack : MonoBehaviour
	{
		/// <summary>
		/// Pairs a lookup key with the material placed in the matching renderer slot.
		/// </summary>
		[System.Serializable]
		/// <summary>
		/// マテリアルの検索キー用
		/// </summary>
		public class MaterialPackElement
		{
			public string key;
			public Material mat;
		}
		public List<MaterialPackElement> matList = new List<MaterialPackElement>();
		
		public bool ready { get; set; }
		private int _readyUpdateIndex;
		
		public void Awake()
		{
			// マテリアルの無い(nothing)が０なので、リストの要素が増えるたびに追加作業を行う //
			renderer.sharedMaterials = new Material[0];
			foreach (MaterialPackElement elem in matList)
			{
				renderer.AddMaterial(Instantiate(elem.mat) as Material);
			}
			// マテリアルの無い(nothing)が０なので、リストの要素が増えるたびに追加作業を行う //
		}
		
		public void Update()
		{
			if (ready)
			{
				return;
			}
			
			ready = true;
		}
		
		/// <summary>
		/// 取得
		/// </summary>
		public Material GetMaterial(int index)
		{
			// The index must be within the renderer's material count, or the array access throws.
			return renderer.sharedMaterials[index];
		}
		/// <summary>
		/// Finds the first entry whose key matches, so a duplicate key returns the earlier slot. An
		/// unknown key returns null.
		/// </summary>
		public Material GetMaterial(string key)
		{
			if (matList.FindIndex(a => a.key == key) >= 0)
			{
				return GetMaterial(matList.FindIndex(a => a.key == key));
			}
			else
			{
				return null;
			}
		}
	}
}
