/*
 * Shows MoveLabel and hides the remove sprite and label.
 */
using UnityEngine;

namespace Zallezo
{
	public class PlayMenuAnimator : MonoBehaviour {
		public UIPanel MoveTarget;
		public UILabel MoveLabel;
		public UISprite RemoveSpite;
		public UILabel RemoveLabel;


		// Use this for initialization
		void Start () {
		
		}
		public void SelectMoveLabel()
		{
			MoveLabel.gameObject.SetActive(true);
			RemoveSpite.gameObject.SetActive(false);
			RemoveLabel.gameObject.SetActive(false);
			// The label slides to MoveTarget's local position in 0.5 seconds, while it shrinks to
			// zero and fades to 0.1 over one second.
			TweenPosition.Begin(MoveLabel.gameObject, 0.5f, MoveTarget.transform.localPosition);
			TweenScale.Begin(MoveLabel.gameObject, 1f, Vector3.zero);
			TweenAlpha.Begin (MoveLabel.gameObject, 1f, 0.1f);

		}
	}
}
