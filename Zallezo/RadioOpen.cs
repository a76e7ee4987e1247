/*
 * The click handler returns early when no scene is set, orbit is disabled, or a tutorial flag is
 * set.
 */
using UnityEngine;

namespace Zallezo
{
	public class RadioOpen : MonoBehaviour
	{
		public BattleStageSubScene scene;

		private void OnClick()
		{
			if (!(this.scene != null) || !this.scene.scene.isEnabledOrbit)
			{
				return;
			}
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo.tutorialFlag != 0)
			{
				return;
			}
		}
	}
}
