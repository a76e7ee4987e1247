using System;
using System.Collections.Generic;

namespace Zallezo
{
	/// <summary>
	/// Master table m_quest: one row per quest, found by quest_id.
	/// </summary>
	public class Entity_m_quest
	{
		public List<Param> param = new List<Param>();

		/// <summary>
		/// quest_type values; any other value is a standing quest.
		/// </summary>
		public enum QuestType
		{
			ADVENTURE = 1,
		}

		[Serializable]
		public class Param
		{
			public int quest_id;
			public int quest_type;
			public string name_en;
			public string comment_en;
		}
	}
}
