/*
 * Fades the panel in or out over 0.3 s. Fading out leaves the GameObject active. ToggleVisible
 * flips the stored state and rewrites the count label on every call, including calls that hide the
 * panel.
 */
using System;
using UnityEngine;

namespace Zallezo
{
	public class LibraryPanel : MonoBehaviour
	{
		public LibraryPanel.Widgets wgt;

		private bool isVisible;

		private void SetPanelActive(bool b)
		{
			if (b)
			{
				base.gameObject.SetActive(true);
				TweenAlpha.Begin(base.gameObject, 0.3f, 1f).animationCurve = AnimCurves.InOut1;
			}
			else
			{
				TweenAlpha.Begin(base.gameObject, 0.3f, 0f).animationCurve = AnimCurves.InOut1;
			}
		}

		public void ToggleVisible(int num)
		{
			this.wgt.adamasNumLabel.text = num.ToString();
			this.isVisible = !this.isVisible;
			this.SetPanelActive(this.isVisible);
		}

		public void HidePanel()
		{
			this.isVisible = false;
			this.SetPanelActive(this.isVisible);
		}

		[Serializable]
		public class Widgets
		{
			public UILabel adamasNumLabel;
		}
	}
}
