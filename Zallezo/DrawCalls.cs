/*
 * Estimates draw calls from a snapshot of scene objects that Init takes. Each visible Renderer
 * counts one draw call, and an object without a visible renderer adds its UIPanel's draw-call
 * count.
 */
using UnityEngine;
using System;

namespace Zallezo
{
	/** デバッグメニュー描画コール算出 */
	public class DrawCalls
	{
		int 		drawcalls;
		// シーン上にある全てのオブジェクト
		GameObject[] allObjects;
		// シーン上のアトラスオブジェクト
		UIAtlas[]   allAtlases;
		
		public DrawCalls()
		{
		}
		
		// オブジェクト検索
		public void Init()
		{
			// 全てのゲームオブジェクトを検索
			allObjects = (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
		}
		
		/// <summary>
		/// Requires Init first. The total builds up in a field and is reset before returning, so
		/// each call gives a fresh count: 3 visible renderers plus a panel with 2 draw calls
		/// returns 5.
		/// </summary>
		public int GetDrawCalls()
		{
			// Objects destroyed since the snapshot compare equal to null and are skipped.
			foreach (GameObject obj in allObjects)
			{
				// nullチェック
				if (obj == null)
					continue;
				
				Renderer renderer = obj.GetComponent<Renderer>();
				
				// 描画されているものの
				if (renderer != null && renderer.isVisible)
				{
					drawcalls++;
				}
				// レンダラはない場合、UIPanelを取る
				else {
					UIPanel panel = obj.GetComponent<UIPanel>();
					if (panel != null)
					{
						// UIPanelに含めているDrawCall算出
						drawcalls += UIDrawCall.Count(panel);
					}
				}
			}
			
			int tempDc	= drawcalls;
			drawcalls = 0;
			return tempDc;
		}
	}
}
