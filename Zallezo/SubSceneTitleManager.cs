/*
 * Singleton that sets the title label's text, then hands the label to UITweenManager's
 * TitleTweenIn, passing the reverse flag, or to TitleTweenOut to animate it away.
 */
using UnityEngine;

namespace Zallezo {
	public class SubSceneTitleManager : MonoBehaviourSingleton<SubSceneTitleManager>
	{
		[System.Serializable]
		public class Widgets
		{
			public UILabel normalLabel;
		}
		public Widgets widgets = new Widgets();

		
		public void StandbyChangeTitle(UILabel normal, UILabel glow)
		{

		}
		
		public void TitleTweenIn(string text, bool isTitleReverse = false)
		{
			widgets.normalLabel.text = text;
			
			MonoBehaviourSingleton<UITweenManager>.Instance.TitleTweenIn(widgets.normalLabel, isTitleReverse);
		}
		
		public void TitleTweenOut()
		{
			MonoBehaviourSingleton<UITweenManager>.Instance.TitleTweenOut(widgets.normalLabel);
		}
	}
}
