/*
 * Scene-wide singleton that plays the enter and exit animations for NGUI UIRects, using NGUI
 * tweener components and LeanTween with one shared easing curve, duration and slide distance.
 * Entering elements start transparent and rise by distance into place. Leaving elements fade and
 * drop by distance, or, if they are the clickedButtonRect, double in scale while fading.
 * StandardRectTweenIn and RectLeanTweenIn record the entries they animate in uiList, and
 * StandardRectTweenOut later animates uiList and headerUiList out, then clears both lists and
 * clickedButtonRect. Tweener components are reused when already on the object and added otherwise,
 * so repeated calls reconfigure one component per type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// RequireComponent makes Unity add a MainSceneWorker alongside this component, so the lookup
	/// in Awake finds one.
	/// </summary>
	[RequireComponent(typeof(MainSceneWorker))]
	public class UITweenManager : MonoBehaviourSingleton<UITweenManager>
	{
        /// <summary>
        /// MainSceneWorker
        /// </summary>
		private MainSceneWorker main;

        /// <summary>
        /// button rect
        /// </summary>
        [HideInInspector]
        public UIRect clickedButtonRect;
        
        /// <summary>
        /// UIList
        /// </summary>
        public List<RectTweenInfo> uiList = new List<RectTweenInfo>();
        
        /// <summary>
        /// HeaderのUIList
        /// </summary>
        public List<RectTweenInfo> headerUiList = new List<RectTweenInfo>();
        
        /// <summary>
        /// イージング曲線
        /// </summary>
        [Header("イージング曲線")]
        public AnimationCurve animationCurve = new AnimationCurve(
            new Keyframe(0.0f, 0.0f, 0.0f, 0.0f),
            new Keyframe(0.2259517f, 0.2845541f, 0.0f, 0.0f),
            new Keyframe(1.0f, 1.0f, 0.0f, 0.0f));

        /// <summary>
        /// 移動時間
        /// </summary>
        [Header("移動時間")]
        public float duration = 0.50f;
        
        /// <summary>
        /// 移動距離
        /// </summary>
        [Header("移動距離")]
        public float distance = 50.0f;

        /// <summary>
        /// Awake this instance.
        /// </summary>
        void Awake()
        {
			this.main = this.gameObject.GetComponent<MainSceneWorker> ();
        }
        
        /// <summary>
        /// グループ毎にアニメーション(StandardRectTweenIn)
        /// </summary>
        /// <param name="infoList"></param>
        /// <param name="layer">レイヤー名指定</param>
        //********************************************************************************
        public void StandardRectTweenIn(List<RectTweenInfo> infoList, string layer = "")
        {
            // The list is copied, so later edits to the caller's list don't change what
            // StandardRectTweenOut will animate. Any previously recorded uiList is replaced, not
            // merged.
            uiList = new List<RectTweenInfo>(infoList);
            RectTweenIn(uiList, layer);
        }

		/// <summary>
		/// グループ毎にアニメーション(StandardRectTweenIn)
		/// </summary>
		/// <param name="infoList"></param>
		//********************************************************************************
		public void MainMenuStandardRectTweenIn(List<RectTweenInfo> infoList, string layer = "")
		{
			// Forwards with a fixed 0.5 second delay, which MainMenuRectTweenIn also uses as the
			// duration of each tween.
			MainMenuRectTweenIn(infoList, layer, 0.5f);
		}
        
        /// <summary>
        /// グループ毎にアニメーション(RectTweenIn)
        /// </summary>
        /// <param name="layer">レイヤー名指定</param>
        //********************************************************************************
        public void RectTweenIn(List<RectTweenInfo> infoList, string layer = "")
        {
            // Each entry starts after its own RectTweenInfo.delay, so staggered delays give a
            // cascade; for example, delays of 0.1 and 0.2 start the second element 0.1 seconds
            // after the first.
            foreach (RectTweenInfo tweenInfo in infoList)
            {
                if (tweenInfo == null) continue;

                //レイヤー指定ありの場合
                if (!string.IsNullOrEmpty(layer))
                {
                    // レイヤーが違う場合、スルー
                    if (tweenInfo.rect != null && tweenInfo.rect.gameObject.layer != LayerMask.NameToLayer(layer))
                    {
                        // LayerMask.NameToLayer returns -1 for an unknown name, so a layer name
                        // that doesn't exist skips every entry that has a rect.
                        continue;
                    }
                }
                
                UIRect rect = tweenInfo.rect;

                // Entries without a rect are skipped here, whether or not a layer is given.
                if (tweenInfo.rect == null) continue;
                
                var delay = tweenInfo.delay;
                
                // Alpha is zeroed at once, so the element stays invisible during its delay instead
                // of showing before the fade begins.
                rect.alpha = 0.0f;
                
                // 移動
                if (!tweenInfo.isOnlyAlpha)
                {
                    // The current local position is the end point, and from is set below it by
                    // distance: at y 100 with distance 50, the element rises from y 50 to 100.
                    var pos = TweenPosition.Begin(rect.gameObject, duration, rect.transform.localPosition);
                    pos.delay = delay;
                    pos.from = rect.gameObject.transform.localPosition - Vector3.up * distance;
                    pos.animationCurve = animationCurve;
                }
                
                // 背景作成
                var alpha = TweenAlpha.Begin(rect.gameObject, duration, 1.0f);
                // Entries with isOnlyAlpha skip the slide but still get this fade from 0 to 1 with
                // the same delay.
                alpha.delay = delay;
                alpha.from = 0.0f;
                alpha.animationCurve = animationCurve;
            }
        }

        //********************************************************************************
        public void RectLeanTweenIn(List<RectTweenInfo> infoList, string layer = "" )
        {
            // Like StandardRectTweenIn, this records a copy in uiList so the exit methods can find
            // these entries later.
            uiList = new List<RectTweenInfo>(infoList);
            foreach (RectTweenInfo tweenInfo in infoList)
            {
                if (tweenInfo == null) continue;

                //レイヤー指定ありの場合
                if (!string.IsNullOrEmpty(layer))
                {
                    // レイヤーが違う場合、スルー
                    if (tweenInfo.rect != null && tweenInfo.rect.gameObject.layer != LayerMask.NameToLayer(layer))
                    {
                        continue;
                    }
                }

                // rect is declared inside the loop body, so each delayed lambda captures its own
                // entry's rect.
                var rect = tweenInfo.rect;

                if (tweenInfo.rect == null) continue;

                if (!tweenInfo.isOnlyAlpha)
                {
                    // The element is pushed down by distance immediately, not after the delay, and
                    // the delayed LeanTween then moves it back up. For example, y 100 drops to 50
                    // at once and returns to 100 over duration once tweenInfo.delay has passed.
                    rect.gameObject.transform.localPosition -= Vector3.up * distance;
                    
                    LeanTween.delayedCall(
                        tweenInfo.delay,
                        () =>
                        {
                            // Start and end are read when the delayed call fires, so moving the
                            // object during the delay shifts both ends of the rise.
                            LeanTween.value(
                                rect.gameObject,
                                rect.gameObject.transform.localPosition,
                                rect.gameObject.transform.localPosition + Vector3.up * distance,
                                duration)
                                .setEase(animationCurve)
                                .setOnUpdate((Vector3 vector3) =>
                                {
                                    rect.gameObject.transform.localPosition = vector3;
                                });
                        }
                        );
                }

                rect.alpha = 0.0f;
                
                // The fade starts from rect.alpha as read when the delayed call fires, which is
                // the 0 set just above unless something changes it first.
                LeanTween.delayedCall(
                    tweenInfo.delay,
                    () =>
                    {
                        LeanTween.value(
                            rect.gameObject,
                            rect.alpha,
                            1.0f,
                            duration)
                            .setEase(animationCurve)
                            .setOnUpdate(
                                alpha =>
                                {
                                    rect.alpha = alpha;
                                });
                    }
                    );
            }
        }

		//********************************************************************************
		public void MainMenuRectTweenIn(List<RectTweenInfo> infoList, string layer = "", float delay = 0.5f)
		{
			// tweenInfo.delay and isOnlyAlpha are not read here. Every element waits the same
			// delay and then fades for that same length, so with 0.5 each one is fully visible at
			// 1 second.
			foreach (RectTweenInfo tweenInfo in infoList)
			{
				if (tweenInfo == null) continue;
				
				//レイヤー指定ありの場合
				if (!string.IsNullOrEmpty(layer))
				{
					// レイヤーが違う場合、スルー
					if (tweenInfo.rect != null && tweenInfo.rect.gameObject.layer != LayerMask.NameToLayer(layer))
					{
						continue;
					}
				}
				
				UIRect rect = tweenInfo.rect;
				
				if (tweenInfo.rect == null) continue;
				
				rect.alpha = 0.0f;
				
				// Scale is forced to 1 before tweening, which undoes the doubling left by
				// TweenOutClicked.
				rect.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				
				// 移動
				TweenScale tweenPosition = rect.gameObject.GetComponent<TweenScale>();
				if (tweenPosition == null)
				{
					tweenPosition = rect.gameObject.AddComponent<TweenScale>();
				}
				{
					// from and to are both unit scale, so this tween holds the element at scale 1
					// for its run; the visible entrance comes from the fade below.
					tweenPosition.from = new Vector3(1.0f, 1.0f, 1.0f);
					tweenPosition.to = new Vector3(1.0f, 1.0f, 1.0f);
					tweenPosition.animationCurve = animationCurve;
					tweenPosition.duration = delay;
					tweenPosition.delay = delay;
					tweenPosition.PlayForward();
				}
				
				// 背景作成
				TweenAlpha tweenAlpha = rect.gameObject.GetComponent<TweenAlpha>();
				if (tweenAlpha == null)
				{
					tweenAlpha = rect.gameObject.AddComponent<TweenAlpha>();
				}
				{
					tweenAlpha.from = 0.0f;
					tweenAlpha.to = 1.0f;
					tweenAlpha.animationCurve = animationCurve;
					tweenAlpha.duration = delay;
					tweenAlpha.delay = delay;
					tweenAlpha.PlayForward();
				}
			}
		}

        /// <summary>
        /// UI個別のIn
        /// </summary>
        /// <param name="rect"></param>
        //********************************************************************************
        public void RectTweenIn(UIRect rect)
        {
            // Inactive elements are left untouched and keep their current alpha and position.
            if (!rect.gameObject.activeInHierarchy) return;
            
            rect.alpha = 0.0f;
            
            // 移動
            TweenPosition tw = rect.gameObject.GetComponent<TweenPosition>();
            if (tw == null)
            {
                tw = rect.gameObject.AddComponent<TweenPosition>();
            }
            {
                // from is computed from the current position, so y 100 rises from 50. delay is not
                // assigned, so a reused component keeps the delay it was last given, and a new one
                // starts with its default.
                tw.from = rect.gameObject.transform.localPosition - Vector3.up * distance;
                tw.to = rect.gameObject.transform.localPosition;
                tw.animationCurve = animationCurve;
                tw.duration = duration;
                tw.PlayForward();
            }
            
            // 背景作成
            TweenAlpha tweenAlpha = rect.gameObject.GetComponent<TweenAlpha>();
            if (tweenAlpha == null)
            {
                tweenAlpha = rect.gameObject.AddComponent<TweenAlpha>();
            }
            {
                tweenAlpha.from = 0.0f;
                tweenAlpha.to = 1.0f;
                tweenAlpha.animationCurve = animationCurve;
                tweenAlpha.duration = duration;
                tweenAlpha.PlayForward();
            }
        }
        
        /// <summary>
        /// 非表示していたUI個別のIn
        /// </summary>
        /// <param name="rect"></param>
        //********************************************************************************
        public void RectTweenFadeIn(UIRect rect)
        {
            // The object is activated first so the tweener on it can run; alpha is then zeroed so
            // it does not appear at its old alpha before the fade starts.
            rect.gameObject.SetActive(true);
            
            rect.alpha = 0.0f;

            TweenAlpha tweenAlpha = rect.gameObject.GetComponent<TweenAlpha>();
            if (tweenAlpha == null)
            {
                tweenAlpha = rect.gameObject.AddComponent<TweenAlpha>();
            }
            {
                tweenAlpha.from = 0.0f;
                tweenAlpha.to = 1.0f;
                tweenAlpha.animationCurve = animationCurve;
                tweenAlpha.duration = duration;
                tweenAlpha.delay = 0.0f;
                // ResetToBeginning restarts the tween from 0 even if this component already played
                // to its end before.
                tweenAlpha.ResetToBeginning();
                tweenAlpha.PlayForward();
            }
        }

        public void RectTweenFadeHeaderBarIn(UIRect rect)
        {
            rect.gameObject.SetActive(true);

            TweenAlpha tweenAlpha = rect.gameObject.GetComponent<TweenAlpha>();
            if (tweenAlpha == null)
            {
                tweenAlpha = rect.gameObject.AddComponent<TweenAlpha>();
            }
            {
                // Starting from the current alpha lets a partly visible bar continue upward, for
                // example from 0.4 to 1, instead of jumping back to 0.
                tweenAlpha.from = rect.alpha;
                tweenAlpha.to = 1.0f;
                tweenAlpha.animationCurve = animationCurve;
                tweenAlpha.duration = duration;
                tweenAlpha.delay = 0.0f;
                tweenAlpha.ResetToBeginning();
                tweenAlpha.PlayForward();
            }
        }

        /// <summary>
        /// UI個別のOut
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="fadeTime">フェードアウトする時間</param>
        //********************************************************************************
        public void RectTweenFadeOut(UIRect rect, float fadeTime = 0.0f)
        {
            // Alpha is set to 1 first, so the fade always starts fully visible even if the element
            // was partly faded.
            rect.alpha = 1.0f;

            float time = duration;

            // A fadeTime of 0 means use duration. For example, a fadeTime of 0.2 fades over 0.2
            // seconds and deactivates after 0.2, while the default fades over duration.
            if (fadeTime != 0.0f)
            {
                time = fadeTime;
            }

            // 背景作成
            TweenAlpha tweenAlpha = rect.gameObject.GetComponent<TweenAlpha>();
            if (tweenAlpha == null)
            {
                tweenAlpha = rect.gameObject.AddComponent<TweenAlpha>();
            }
            {
                tweenAlpha.from = 1.0f;
                tweenAlpha.to = 0.0f;
                tweenAlpha.animationCurve = animationCurve;
                tweenAlpha.duration = time;
                tweenAlpha.delay = 0.0f;
                tweenAlpha.ResetToBeginning();
                tweenAlpha.PlayForward();
            }

            // fadeOutが完了したら
            LeanTween.delayedCall(
                time,
                () =>
                {
                   // Deactivation follows the fade after the same time, so the object is hidden
                   // only after reaching alpha 0.
                   rect.gameObject.SetActive(false);
                }
                );
        }
        
        /// <summary>
        /// RectTweenOut
        /// </summary>
        /// <param name="layer"></param>
        //********************************************************************************
        public void StandardRectTweenOut(string layer = "")
        {
            // Without a layer, both the header entries and uiList animate out. With a layer, only
            // uiList entries on that layer animate, and header entries are not animated.
            if (string.IsNullOrEmpty(layer)) {
                HeaderRectTweenOut(headerUiList);
                RectTweenOut(uiList);
            } else {
                // Entries with a null rect are dropped by this filter before RectTweenOut sees
                // them.
                RectTweenOut(uiList.FindAll(x => x.rect != null && x.rect.gameObject.layer ==
                    LayerMask.NameToLayer(layer)));
            }
            // Both lists and clickedButtonRect are cleared on either path, so entries filtered out
            // by the layer stop being tracked without any exit animation. Clearing comes after the
            // out calls, so the clicked button still gets its scale tween.
            headerUiList.Clear();
            uiList.Clear();
            clickedButtonRect = null;
        }
        
        /// <summary>
        /// RectTweenOut
        /// </summary>
        //********************************************************************************
        public void RectTweenOut(List<RectTweenInfo> infoList)
        {
            // A null list is ignored; null entries and entries without a rect are skipped one by
            // one.
            if (infoList == null) return;
            
            foreach (RectTweenInfo tweenInfo in infoList)
            {
                if (tweenInfo == null) continue;

                UIRect rect = tweenInfo.rect;
                
                if (rect == null) continue;
                
                // クリックされたボタンの場合
                if (clickedButtonRect != null && rect.GetInstanceID() == clickedButtonRect.GetInstanceID())
                {
                    // The clicked button, matched by instance ID, gets TweenOutClicked's
                    // grow-and-fade instead of the drop.
                    TweenOutClicked(rect);
                }
                else
                {
                    // 移動
                    if (!tweenInfo.isOnlyAlpha)
                    {
                        // Entries with isOnlyAlpha only fade; the others also drop by distance
                        // from where they are now, for example from y 100 to 50.
                        TweenPosition  tweenPosition = rect.gameObject.GetComponent<TweenPosition>();
                        if (tweenPosition == null)
                        {
                            tweenPosition = rect.gameObject.AddComponent<TweenPosition>();
                        }
                        {
                            tweenPosition.from = rect.gameObject.transform.localPosition;
                            tweenPosition.to = rect.gameObject.transform.localPosition - Vector3.up * distance;
                            tweenPosition.animationCurve = animationCurve;
                            tweenPosition.duration = duration;
                            tweenPosition.delay = 0.0f;
                            // ResetToBeginning makes a reused tweener start from the new from
                            // value instead of continuing from where its last run ended.
                            tweenPosition.ResetToBeginning();
                            tweenPosition.PlayForward();
                        }
                    }
                    
                    // 背景作成
                    TweenAlpha tweenAlpha = rect.gameObject.GetComponent<TweenAlpha>();
                    if (tweenAlpha == null)
                    {
                        tweenAlpha = rect.gameObject.AddComponent<TweenAlpha>();
                    }
                    {
                        tweenAlpha.from = 1.0f;
                        tweenAlpha.to = 0.0f;
                        tweenAlpha.animationCurve = animationCurve;
                        tweenAlpha.duration = duration;
                        tweenAlpha.delay = 0.0f;
                        tweenAlpha.ResetToBeginning();
                        tweenAlpha.PlayForward();
                    }
                }
            }
        }

        /// <summary>
        /// headerのグループ毎にアニメーション(RectOut)
        /// </summary>
        /// <param name="infoList"></param>
        //********************************************************************************
        public void HeaderRectTweenOut(List<RectTweenInfo> infoList)
        {
            if (infoList == null) return;

            // Header entries only fade and never move; the clicked button still gets the
            // scale-and-fade.
            foreach (RectTweenInfo tweenInfo in infoList)
            {
                if (tweenInfo == null) continue;

                UIRect rect = tweenInfo.rect;

                if (rect == null) continue;

                // クリックされたボタンの場合
                if (clickedButtonRect != null && rect.GetInstanceID() == clickedButtonRect.GetInstanceID())
                {
                    TweenOutClicked(rect);
                }
                else
                { 
                    // 背景作成
                    TweenAlpha tweenAlpha = rect.gameObject.GetComponent<TweenAlpha>();
                    if (tweenAlpha == null)
                    {
                        tweenAlpha = rect.gameObject.AddComponent<TweenAlpha>();
                    }
                    {
                        tweenAlpha.from = 1.0f;
                        tweenAlpha.to = 0.0f;
                        tweenAlpha.animationCurve = animationCurve;
                        tweenAlpha.duration = duration;
                        tweenAlpha.delay = 0.0f;
                        tweenAlpha.ResetToBeginning();
                        tweenAlpha.PlayForward();
                    }
                }
            }
        }

        /// <summary>
        /// dialogのグループ毎にアニメーション(RectOut)
        /// </summary>
        /// <param name="infoList"></param>
        //********************************************************************************
        public void DialogRectTweenOut(List<RectTweenInfo> infoList, float uiDelay = 0.10f , bool readIsOnlyAlpha = false)
        {
            if (infoList == null) return;

            foreach (RectTweenInfo tweenInfo in infoList)
            {
                if (tweenInfo == null) continue;

                UIRect rect = tweenInfo.rect;

                if (rect == null) continue;

                // クリックされたボタンの場合
                if (clickedButtonRect != null && rect.GetInstanceID() == clickedButtonRect.GetInstanceID())
                {
                    TweenOutClicked(rect);
                }
                else
                {
                    // 移動
                    if (!readIsOnlyAlpha || !tweenInfo.isOnlyAlpha)
                    {
                        // The position tween runs for every entry when readIsOnlyAlpha is false,
                        // and only for entries whose isOnlyAlpha is false when it is true. So
                        // Close slides every element, while StandardClose lets alpha-only entries
                        // fade in place.
                        TweenPosition tweenPosition = rect.gameObject.GetComponent<TweenPosition>();
                        if (tweenPosition == null)
                        {
                            tweenPosition = rect.gameObject.AddComponent<TweenPosition>();
                        }
                        {
                            tweenPosition.from = rect.gameObject.transform.localPosition;
                            tweenPosition.to = rect.gameObject.transform.localPosition - Vector3.up * distance;
                            tweenPosition.animationCurve = animationCurve;
                            tweenPosition.duration = duration;
                            tweenPosition.delay = 0.0f;
                            tweenPosition.ResetToBeginning();
                            tweenPosition.PlayForward();
                        }
                    }

                    // 背景作成
                    TweenAlpha tweenAlpha = rect.gameObject.GetComponent<TweenAlpha>();
                    if (tweenAlpha == null)
                    {
                        tweenAlpha = rect.gameObject.AddComponent<TweenAlpha>();
                    }
                    {
                        tweenAlpha.from = 1.0f;
                        tweenAlpha.to = 0.0f;
                        tweenAlpha.animationCurve = animationCurve;
                        tweenAlpha.duration = duration;
                        tweenAlpha.delay = 0.0f;
                        tweenAlpha.ResetToBeginning();
                        tweenAlpha.PlayForward();
                    }
                }
            }
        }
		
        /// <summary>
        /// Drop-and-fade for a single element that ends with the element back at its starting place
        /// but transparent.
        /// </summary>
        public void RectTweenOut(UIRect rect)
        {
            // 移動
            TweenPosition  tp = rect.gameObject.GetComponent<TweenPosition>();
            if (tp == null)
            {
                tp = rect.gameObject.AddComponent<TweenPosition>();
            }
            {
                tp.from = rect.gameObject.transform.localPosition;
                tp.to = rect.gameObject.transform.localPosition - Vector3.up * distance;
                tp.animationCurve = animationCurve;
                tp.duration = duration;
                tp.delay = 0.0f;
                tp.ResetToBeginning();
                tp.PlayForward();

                // After duration, the position tween is played in reverse, carrying the element
                // back up to its start while alpha stays at 0. For example, y 100 drops to 50 and
                // then returns to 100 over another duration.
                LeanTween.delayedCall(
                    duration,
                    () =>
                    {
                        tp.PlayReverse();
                    }
                    );
            }
            
            // 背景作成
            TweenAlpha tweenAlpha = rect.gameObject.GetComponent<TweenAlpha>();
            if (tweenAlpha == null)
            {
                tweenAlpha = rect.gameObject.AddComponent<TweenAlpha>();
            }
            {
                tweenAlpha.from = 1.0f;
                tweenAlpha.to = 0.0f;
                tweenAlpha.animationCurve = animationCurve;
                tweenAlpha.duration = duration;
                tweenAlpha.delay = 0.0f;
                tweenAlpha.ResetToBeginning();
                tweenAlpha.PlayForward();
            }
        }

        /// <summary>
        /// クリックされたボタンのアニメーション
        /// </summary>
        /// <param name="rect"></param>
        public void TweenOutClicked(UIRect rect)
        {
            // クリックされたボタンが存在しない場合スルー
            if (clickedButtonRect == null) return;

            // Nothing happens when no button is recorded as clicked, even though a rect is passed
            // in. Otherwise the scale doubles from its current value, for example from 1 to 2,
            // while alpha goes from 1 to 0.
            TweenScale tweenScale = rect.gameObject.GetComponent<TweenScale>();
            if (tweenScale == null)
            {
                tweenScale = rect.gameObject.AddComponent<TweenScale>();
            }
            {
                tweenScale.from = rect.gameObject.transform.localScale;
                tweenScale.to = rect.gameObject.transform.localScale * 2.0f;
                tweenScale.animationCurve = animationCurve;
                tweenScale.duration = duration;
                tweenScale.delay = 0.0f;
                tweenScale.ResetToBeginning();
                tweenScale.PlayForward();
            }
            
            TweenAlpha tweenAlpha = rect.gameObject.GetComponent<TweenAlpha>();
            if (tweenAlpha == null)
            {
                tweenAlpha = rect.gameObject.AddComponent<TweenAlpha>();
            }
            {
                tweenAlpha.from = 1.0f;
                tweenAlpha.to = 0.0f;
                tweenAlpha.animationCurve = animationCurve;
                tweenAlpha.duration = duration;
                tweenAlpha.delay = 0.0f;
                tweenAlpha.ResetToBeginning();
                tweenAlpha.PlayForward();
            }
        }
        
        /// <summary>
        /// tweenManagerに入っているUIの情報をリセットする
        /// </summary>
        /// <param name="rect"></param>
        public void TweenClickedReset(UIRect rect)
        {
            // クリックされたボタンが存在しない場合スルー
            if (clickedButtonRect == null) return;
            
            // Zero durations make both changes take effect at once. Scale is halved from its
            // current value, so it returns to the original, for example from 2 to 1, only after
            // one TweenOutClicked; alpha returns to 1. StandardRectTweenOut sets clickedButtonRect
            // to null, so calling this after it does nothing.
            TweenScale tweenScale = rect.gameObject.GetComponent<TweenScale>();
            if (tweenScale == null)
            {
                tweenScale = rect.gameObject.AddComponent<TweenScale>();
            }
            {
                tweenScale.from = rect.gameObject.transform.localScale;
                tweenScale.to = rect.gameObject.transform.localScale / 2.0f;
                tweenScale.animationCurve = animationCurve;
                tweenScale.duration = 0.0f;
                tweenScale.delay = 0.0f;
                tweenScale.ResetToBeginning();
                tweenScale.PlayForward();
            }
            
            TweenAlpha tweenAlpha = rect.gameObject.GetComponent<TweenAlpha>();
            if (tweenAlpha == null)
            {
                tweenAlpha = rect.gameObject.AddComponent<TweenAlpha>();
            }
            {
                tweenAlpha.from = 0.0f;
                tweenAlpha.to = 1.0f;
                tweenAlpha.animationCurve = animationCurve;
                tweenAlpha.duration = 0.0f;
                tweenAlpha.delay = 0.0f;
                tweenAlpha.ResetToBeginning();
                tweenAlpha.PlayForward();
            }
        }
        
        /// <summary>
        /// タイトルアニメーションIn(UIRectのみ)
        /// </summary>
        /// <param name="rect"></param>
        //********************************************************************************
        public void TitleTweenIn(UIRect rect, bool isReverse = false)
        {
            rect.alpha = 0.0f;
            
            // 移動
            TweenPosition tweenPos = rect.gameObject.GetComponent<TweenPosition>();
            if (tweenPos == null)
            {
                tweenPos = rect.gameObject.AddComponent<TweenPosition>();
            }
            {
                // The position is overwritten with (0, distance, 0), dropping any x and z offset,
                // before the tween ends are computed.
                rect.gameObject.transform.localPosition = new Vector3(0.0f, distance, 0.0f);
                if (isReverse)
                {
                    // With distance 50, the normal path goes from (0,50) to (0,0), falling into
                    // place. isReverse starts at (0,-50) instead, so the element rises to (0,0).
                    tweenPos.from = rect.gameObject.transform.localPosition + Vector3.down * distance * 2;
                    tweenPos.to = rect.gameObject.transform.localPosition - Vector3.up * distance;
                } else
                {
                    tweenPos.from = rect.gameObject.transform.localPosition;
                    tweenPos.to = rect.gameObject.transform.localPosition - Vector3.up * distance;
                }
                tweenPos.animationCurve = animationCurve;
                tweenPos.duration = duration;
                tweenPos.delay = 0.0f;
                tweenPos.ResetToBeginning();
                tweenPos.PlayForward();
            }
            
            // FadeIn
            TweenAlpha tweenAlpha = rect.gameObject.GetComponent<TweenAlpha>();
            if (tweenAlpha == null)
            {
                tweenAlpha = rect.gameObject.AddComponent<TweenAlpha>();
            }
            {
                tweenAlpha.from = 0.0f;
                tweenAlpha.to = 1.0f;
                tweenAlpha.animationCurve = animationCurve;
                tweenAlpha.duration = duration;
                tweenAlpha.delay = 0.0f;
                tweenAlpha.ResetToBeginning();
                tweenAlpha.PlayForward();
            }
        }

        /// <summary>
        /// タイトルアニメーションOut(UIRectのみ)
        /// </summary>
        /// <param name="rect"></param>
        //********************************************************************************
        public void TitleTweenOut(UIRect rect)
        {
            // 移動
            TweenPosition tweenPos = rect.gameObject.GetComponent<TweenPosition>();
            if (tweenPos == null)
            {
                tweenPos = rect.gameObject.AddComponent<TweenPosition>();
            }
            {
                // The element snaps to the origin and rises to (0, distance) while fading out, the
                // inverse of TitleTweenIn's normal path.
                rect.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                tweenPos.from = rect.gameObject.transform.localPosition;
                tweenPos.to = rect.gameObject.transform.localPosition + Vector3.up * distance;
                tweenPos.animationCurve = animationCurve;
                tweenPos.duration = duration;
                tweenPos.delay = 0.0f;
                tweenPos.ResetToBeginning();
                tweenPos.PlayForward();
            }
            
            // FadeOut
            TweenAlpha tweenAlpha = rect.gameObject.GetComponent<TweenAlpha>();
            if (tweenAlpha == null)
            {
                tweenAlpha = rect.gameObject.AddComponent<TweenAlpha>();
            }
            {
                tweenAlpha.from = 1.0f;
                tweenAlpha.to = 0.0f;
                tweenAlpha.animationCurve = animationCurve;
                tweenAlpha.duration = duration;
                tweenAlpha.delay = 0.0f;
                tweenAlpha.ResetToBeginning();
                tweenAlpha.PlayForward();
            }
        }
        
        /// <summary>
        /// アルファアニメーションFadeIn
        /// 必要
        /// </summary>
        //********************************************************************************
        public static void SimpleInAlpha(GameObject go)
        {
            // These static helpers read duration and curve from Instance, so the singleton must
            // exist in the scene. TweenAlpha.Begin starts from the object's present alpha.
            TweenAlpha.Begin(go, Instance.duration, 1.0f).animationCurve = Instance.animationCurve;
        }
        
        /// <summary>
        /// アルファアニメーションFadeOut
        /// 必要
        /// </summary>
        //********************************************************************************
        public static void SimpleOutAlpha(GameObject go)
        {
            TweenAlpha.Begin(go, Instance.duration, 0.0f).animationCurve = Instance.animationCurve;
        }

        /// <summary>
        /// アルファアニメーション
        /// 必要
        /// </summary>
        //********************************************************************************
        public static void SimpleAlphaBool(GameObject go, bool isIn)
        {
            // Chooses fade in when isIn is true and fade out otherwise.
            if (isIn) {
                SimpleInAlpha(go);
                } else {
                SimpleOutAlpha(go);
                }
        }
    }
}
