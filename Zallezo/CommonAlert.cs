/*
 * Alert window sized to 80% of the screen that puts its message into the label inside its scroll
 * view and resets the scroll position whenever the text is set.
 */
using UnityEngine;

namespace Zallezo
{
	public class CommonAlert : UIAnimatedWindow
	{
		UILabel label;
		UIScrollView scroll;
		string message;
		
		void Start ()
		{
			// Example: a 1280x720 screen gives a 1024x576 sprite, with the fraction cut off by the
			// int cast.
			GetComponent<UISprite>().width = (int)((float)Screen.width * 0.8);
			GetComponent<UISprite>().height = (int)((float)Screen.height * 0.8);
			
			init ();
		}
		
		public virtual void setText(string str)
		{
			message = str;
			
			init ();
		}
		
		void init()
		{
			UIScrollView scroll = gameObject.GetComponentInChildren<UIScrollView>();
			UILabel label = scroll.GetComponentInChildren<UILabel>();
			if (label != null && scroll != null) {
				label.text = message;
				scroll.ResetPosition();
			}
		}
	}
}
