/*
 * Copies a tutorial entry from Zallezo.data.TutorialInfo: the target type and value, the long-tap
 * flag and the list of TextInfo entries. It also sets isFirstTap to false at the start.
 */
using System;
using System.Collections.Generic;
using Zallezo.data;

namespace Zallezo
{
	[Serializable]
	public class TutorialInfo
	{
		public int targetType;
		public int targetValue;
		public int longtapFlag;
		public List<TextInfo> textList;
		public bool isFirstTap;

		public TutorialInfo()
		{
		}

		public TutorialInfo(Zallezo.data.TutorialInfo info)
		{
			this.targetType = info.targetType;
			this.targetValue = info.targetValue;
			this.longtapFlag = info.longtapFlag;
			// A new list is filled with the same entries, so adding or removing items here leaves
			// info.textList unchanged; a null info.textList throws at the Count check.
			this.textList = new List<TextInfo>();
			if (info.textList.Count > 0)
			{
				for (int i = 0; i < info.textList.Count; i++)
				{
					this.textList.Add(info.textList[i]);
				}
			}
			// Every entry built from server data starts with isFirstTap set to false.
			this.isFirstTap = false;
		}
	}
}
