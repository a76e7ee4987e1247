/*
 * On Start, gives each UIRect in uiList a staggered entrance. Its alpha is set to 0, then a
 * TweenPosition rises 50 units into its current local position and a TweenAlpha fades it from 0 to
 * 1. Both tweens last 0.5 s and use animationCurve. Each element starts 0.1 s after the previous
 * one, so the third starts at 0.2 s. Awake logs each keyframe of the curve.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zallezo {
	public class SceneUIManager : MonoBehaviourExtends
	{
		public List<UIRect> uiList = new List<UIRect>();
		public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 0),
				new Keyframe(0.2259517f, 0.2845541f, 3.055849f, 3.055849f),
				new Keyframe(1f, 1f, 0, 0));
		
		// Use this for initialization
		protected new void Awake ()
		{
			base.Awake();
			
			foreach (Keyframe keyframe in animationCurve.keys)
			{
				Debug.Log(keyframe.time + ", " + keyframe.value + ", " + keyframe.inTangent + ", " + keyframe.outTangent, 0, 1);
			}
		}
	
	
		// Use this for initialization
		void Start ()
		{
			float time = 0f;
			foreach (UIRect uiElement in uiList)
			{
				// A null entry adds no delay, so the next element takes its slot in the stagger.
				if (uiElement == null)
				{
					continue;
				}
				
				uiElement.alpha = 0;
				
				// Tween components already on the element are reused and overwritten, not
				// duplicated.
				TweenPosition pos = uiElement.gameObject.GetComponent<TweenPosition>();
				if (pos == null)
				{
					pos = uiElement.gameObject.AddComponent<TweenPosition>();
				}
				
				// Both ends are taken from the local position at Start, so layout must be final by
				// then.
				pos.from = uiElement.gameObject.transform.localPosition - Vector3.up * 50;
				pos.to = uiElement.gameObject.transform.localPosition;
				pos.animationCurve = animationCurve;
				pos.duration = 0.5f;
				pos.delay = time;
				pos.Play();
				
				TweenAlpha alpha = uiElement.gameObject.GetComponent<TweenAlpha>();
				if (alpha == null)
				{
					alpha = uiElement.gameObject.AddComponent<TweenAlpha>();
				}
				alpha.from = 0;
				alpha.to = 1;
				alpha.animationCurve = animationCurve;
				alpha.duration = 0.5f;
				alpha.delay = time;
				alpha.Play();
				
				time += 0.1f;
			}
		}
	}
}
