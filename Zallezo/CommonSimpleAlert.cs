/*
 * Alert variant that sizes itself like CommonAlert but writes text straight into a child label
 * named "AlertString" instead of the scroll view's label.
 */
using UnityEngine;

namespace Zallezo
{
	public class CommonSimpleAlert : CommonAlert 
	{
		/// <summary>
		/// Unity calls this Start instead of the base one, so the scroll view lookup never runs.
		/// </summary>
		void Start ()
		{
			GetComponent<UISprite>().width = (int)((float)Screen.width * 0.8);
			GetComponent<UISprite>().height = (int)((float)Screen.height * 0.8);
		}
		
		public override void setText(string str)
		{
			UILabel label = gameObject.transform.Find("AlertString").GetComponent<UILabel>();
			label.text = str;
		}
	}
}
