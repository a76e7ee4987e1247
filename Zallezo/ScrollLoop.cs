/*
 * Each frame, while looping, scrolls a UIScrollView by scrollLoop × deltaTime. Looping starts in
 * Start if a view is assigned. stopLoop halts it and resets the view's position 0.5 s later.
 */
using UnityEngine;

namespace Zallezo {
	public class ScrollLoop : MonoBehaviour
	{
		public UIScrollView uiScrollView;
		public float scrollLoop;
		bool isloop = false;

		public void Awake()
		{
			
		}
		public void Start()
		{
			if( uiScrollView != null )
			{
				isloop = true;
			}
		}

		public void Update()
		{
			if(isloop)
			{
				uiScrollView.Scroll(scrollLoop * Time.deltaTime);
			}
		}

		public void startLoop()
		{
			isloop = true;
		}

		public void stopLoop()
		{
			isloop = false;
			LeanTween.delayedCall(0.5f, () =>
			{
				uiScrollView.ResetPosition();
			});
			
		}

	}
}
