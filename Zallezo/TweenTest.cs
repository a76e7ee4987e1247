/*
 * Pressing S fades each listed sprite from alpha 0 to 1 while it rises by distance into its
 * current local position, both over duration along tweenCurve. InitList fills the list from every
 * GLStandardButton found in the scene and staggers each entry's delay by 0.01 s per index.
 */
namespace Zallezo
{
	using UnityEngine;
	using System.Collections.Generic;

	public class TweenTest : MonoBehaviour 
	{
		public AnimationCurve tweenCurve;
		public float duration;
		public float distance;

		public List<RectTweenInfo> uiList = new List<RectTweenInfo>();

		void Start ()
		{
			
		}
		
		void Update ()
		{
			if (Input.GetKeyDown(KeyCode.S))
			{
				TweenList();
			}
		}

		public void TweenList()
		{
			foreach (var item in uiList)
			{
				var tweenRect = item.rect;
				// Entries with no sprite are skipped.
				if(item.rect == null){continue;}
				
				tweenRect.alpha = 0;
				TweenPosition pos = TweenPosition.Begin (tweenRect.gameObject, duration, tweenRect.transform.localPosition);
				pos.delay = item.delay;
				// The start point is distance units below the current position, which is also the
				// tween's end.
				pos.from = tweenRect.gameObject.transform.localPosition - Vector3.up * distance;
				pos.animationCurve = tweenCurve;
				
				TweenAlpha alpha = TweenAlpha.Begin (tweenRect.gameObject,duration,1);
				alpha.delay = item.delay;
				alpha.from = 0;
				alpha.animationCurve = tweenCurve;
			}	
		}

		[ContextMenu("InitList")]
		public void InitList()
		{
			uiList.Clear();
			var uis  = FindObjectsOfType(typeof(GLStandardButton)) as GLStandardButton[];
			int idx = 0;
			foreach (var item in uis)
			{
				RectTweenInfo info = new RectTweenInfo();
				info.rect = item.gameObject.GetComponent<UISprite>();
				// The fifth button found (idx 4) waits 0.04 s.
				info.delay = 0.01f* idx;
				uiList.Add(info);
				idx++;
			}
		}
	}
}
