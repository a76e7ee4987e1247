/*
 * Records the starting _Color and _SpecColor of every renderer under this object, including
 * inactive ones. These recorded colors are the targets Show tweens back to. Hide tweens both
 * colors to transparent black and deactivates the object after the duration. InitDark does the
 * same at once, without tweening. Reading rend.material gives each renderer its own material
 * instance, so these changes do not touch the shared asset.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zallezo {
	/// <summary>
	/// マテリアル管理オブジェクト
	/// </summary>
	public class RoomObject : MonoBehaviour
	{
		public bool initAtAwake;
		public bool darkAfterInit;
		/// <summary>
		/// The three lists are filled together and read by the same index. Init appends without
		/// clearing, so a second call adds a second entry for each renderer.
		/// </summary>
		private List<Renderer> rendList = new List<Renderer>();
		private List<Color> diffColorList = new List<Color>();
		/// <summary>
		/// For a material without _SpecColor, this holds dummyColor, which is opaque black.
		/// </summary>
		private List<Color> specColorList = new List<Color>();
		
		// 実態を持っていないTransparentにSpecularが無い為、Dummy作る必要が有った・・・
		private Color dummyColor = new Color( 0, 0, 0 );
		
		/// <summary>
		/// RoomManager calls Init itself for the objects it lists, so this flag is for objects set
		/// up on their own.
		/// </summary>
		public void Awake()
		{
			if (initAtAwake == true)
			{
				Init();
			}
		}
		
		/// <summary>
		/// 内包するサブオブジェクトのマテリアルの色を取得する
		/// </summary>
		public void Init()
		{
			// Passing true includes inactive children, so renderers under hidden parts are
			// recorded too.
			Renderer[] rends = gameObject.GetComponentsInChildren<Renderer>(true);
			foreach (Renderer rend in rends)
			{
				Color diffColor = rend.material.GetColor("_Color");
				Color specColor;
				if (rend.material.HasProperty("_SpecColor"))
				{
					specColor = rend.material.GetColor("_SpecColor");
				}
				else
				{
					specColor = dummyColor;
				}

				rendList.Add(rend);
				diffColorList.Add(diffColor);
				specColorList.Add(specColor);
			}
			
			if (darkAfterInit)
			{
				InitDark();
			}
		}
		
		/// <summary>
		/// 元の色に戻して表示する
		/// </summary>
		public void Show(float duration = 1f)
		{
			// The object is activated before tweening so the fade-in is visible.
			gameObject.SetActive(true);
			
			// 設定したDiffuseに戻す
			int cnt = 0;
			foreach (Renderer rend in rendList)
			{
				// Cancels any running tween on this renderer first, so a Hide still in progress
				// does not fight the restore.
				LeanTween.cancel(rend.gameObject);
				LeanTween.value(rend.gameObject, rend.material.GetColor("_Color"), diffColorList[cnt], duration).setOnUpdate((Color col)=>
				{
					rend.material.SetColor("_Color", col);
				});

				// Specularのが存在すれば
				if (rend.material.HasProperty("_SpecColor"))
				{
					LeanTween.value(rend.gameObject, rend.material.GetColor("_SpecColor"), specColorList[cnt], duration).setOnUpdate((Color col)=>
					{
						rend.material.SetColor("_SpecColor", col);
					});
				}
			
				cnt++;
			}
		}
		
		/// <summary>
		/// すべて黒くして非表示にする
		/// </summary>
		public void Hide(float duration = 1f)
		{
			// すべてのオブジェクトのカラーを黒色に設定
			int cnt = 0;
			foreach (Renderer rend in rendList)
			{
				LeanTween.cancel(rend.gameObject);
				// The target alpha is 0, while InitDark sets opaque black. Show tweens from
				// whatever the current color is, so it works from either state.
				LeanTween.value(rend.gameObject, rend.material.GetColor("_Color"), new Color(0, 0, 0, 0), duration).setOnUpdate((Color col)=>
				{
					rend.material.SetColor("_Color", col);
				});
				
				// Specularのが存在すれば
				if (rend.material.HasProperty("_SpecColor"))
				{
					LeanTween.value(rend.gameObject, rend.material.GetColor("_SpecColor"), new Color(0, 0, 0, 0), duration).setOnUpdate((Color col)=>
					{
						rend.material.SetColor("_SpecColor", col);
					});
				}
			
				cnt++;
			}
			
			// オブジェクトのアクティブをFalseにする
			LeanTween.delayedCall(duration, ()=>
			{
				// Deactivates the object once the fades have had their full duration.
				gameObject.SetActive(false);
			});
		}
		
		/// <summary>
		/// Blacks out the colors instantly and deactivates the object, leaving the recorded colors
		/// in place for a later Show.
		/// </summary>
		public void InitDark()
		{
			// すべてのオブジェクトのカラーを黒色に設定
			foreach (Renderer rend in rendList)
			{
				rend.material.SetColor("_Color", new Color(0, 0, 0));
				
				// Specularのが存在すれば
				if (rend.material.HasProperty("_SpecColor"))
				{
					rend.material.SetColor("_SpecColor", new Color(0, 0, 0));
				}
			}
			gameObject.SetActive(false);
		}
	}
}
