/*
 * One row of the replay list. SetInfo keeps the ReplayInfo and writes the names label, and SetGlow
 * shows or hides the selection highlight.
 */
using UnityEngine;
using Zallezo;
using Zallezo.data;

namespace Zallezo
{
	public class ReplayListElement : DrawnCommon {
		public ReplayInfo replayInfo;
		public UILabel namesLabel;
		public UILabel dateLabel;
		public GameObject glow;
		
		
		public void SetInfo(ReplayInfo replayInfo){
			this.replayInfo = replayInfo;
			this.namesLabel.text = replayInfo.enemyName + " vs " + replayInfo.enemyName;
		}
		
		public void SetGlow(bool b) {
			glow.SetActive(b);
		}
	}
}
