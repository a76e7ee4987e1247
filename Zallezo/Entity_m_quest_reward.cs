using System;
using System.Collections.Generic;

namespace Zallezo
{
	/// <summary>
	/// Master table m_quest_reward: the rewards of a quest (quest_id), one row per object.
	/// </summary>
	public class Entity_m_quest_reward
	{
		public List<Param> param = new List<Param>();

		[Serializable]
		public class Param
		{
			public int quest_id;
			public int object_type;
			public int object_id;
			public int object_num;
		}
	}
}
