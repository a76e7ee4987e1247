/*
 * Shows a turn banner: it activates the object, sets the text, plays the turn-start sound and
 * fades in over 0.5 seconds. At 2.0 seconds it fades out over 0.5 seconds, and at 2.6 seconds, 0.1
 * after the fade ends, it deactivates.
 */
using System;

namespace Zallezo
{
	public class StartTurnWidget : MonoBehaviourExtends
	{
		public UILabel turnLabel;
		private UIWidget widget;

		public void Show(string text)
		{
			this.gameObject.SetActive(true);

			if(widget == null) {
				widget = this.gameObject.GetComponent<UIWidget>();
			}
			turnLabel.text = text;
			MonoBehaviourSingleton<SoundManager>.Instance.PlaySE (SePattern.GLB06_Turn_Start, SePlayType.Once);
			TweenAlpha.Begin(this.gameObject, 0.5f, 1)
				.animationCurve = MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1;
			LeanTween.delayedCall(2.0f, () => {
				// Exceptions inside the delayed calls are logged rather than thrown out of the
				// LeanTween callback.
				try {
					TweenAlpha.Begin(this.gameObject, 0.5f, 0)
						.animationCurve = MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1;
				} catch(Exception e) {
					CLog.LogError(e);
				}
			});
			LeanTween.delayedCall(2.6f, () => {
				try {
					this.gameObject.SetActive(false);
				} catch(Exception e) {
					CLog.LogError(e);
				}
			});
		}
	}
}
