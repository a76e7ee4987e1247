/*
 * Shows and hides the mulligan panel with 0.5 s alpha fades, spotlighting the player's hand and
 * dimming the scene while it is open. Closing sets the subscene's drawWait flag. OnClickConfirm
 * passes the choice to the BattleStage given through SetSceneWorker, restores the brightness and
 * closes the panel.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo
{
	public class MulliganPanel : MonoBehaviour
	{
		[HideInInspector]
		public BattleStage scene;

		public bool isCancelTween;

		public UISprite confirmButton;

		public List<RectTweenInfo> uiList;

		public void SetSceneWorker(BattleStage scene)
		{
			this.scene = scene;
		}

		public void SetPanelActive(bool b)
		{
			// Records the last requested state, so the delayed spotlight is skipped if the panel
			// was closed within 0.6 s.
			this.isCancelTween = b;
			if (b)
			{
				base.gameObject.SetActive(true);
				TweenAlpha.Begin(base.gameObject, 0.5f, 1f);
				LeanTween.delayedCall(0.6f, delegate
				{
					if (this.isCancelTween)
					{
						LightManager.AddPointUpObject(this.scene.widgets.yourHands.gameObject);
						LightManager.ChangeMainBrightness(LightManager.DefaultDarkBrightness, 0.5f);
					}
				});
			}
			else
			{
				this.scene.subscene.drawWait = true;
				TweenAlpha.Begin(base.gameObject, 0.5f, 0f);
				LeanTween.delayedCall(0.6f, delegate
				{
					base.gameObject.SetActive(false);
				});
			}
		}

		public void ClosePanel()
		{
			this.SetPanelActive(false);
		}

		public void Show(bool Tweenflg = true)
		{
			this.SetPanelActive(Tweenflg);
			if (Tweenflg)
			{
				LightManager.AddPointUpObject(this.scene.widgets.yourHands.gameObject);
				LightManager.ChangeMainBrightness(LightManager.DefaultDarkBrightness, 0.5f);
			}
		}

		public void OnClickConfirm()
		{
			MonoBehaviourSingleton<UITweenManager>.Instance.TweenOutClicked(this.confirmButton);
			List<DrawnCard> drawnCardList = this.scene.you.hands;
			this.scene.OnClickConfirm();
			LightManager.ResetAllBrightness(0.5f);
			this.SetPanelActive(false);
		}
	}
}
