using System;
using System.Collections.Generic;
using Zallezo.csv;

namespace Zallezo
{
	/// <summary>
	/// Master table m_card_effect: joins a card (mid) to the directions (direct_id) it plays.
	/// </summary>
	public class Entity_m_card_effect
	{
		public List<Param> param = new List<Param>();

		[Serializable]
		public class Param
		{
			public int mid;
			public int direct_id;
		}

		public static Entity_m_card_effect ParseCsvToData(string csvText)
		{
			Entity_m_card_effect data = new Entity_m_card_effect();
			data.param = CsvTable.Parse<Param>(csvText);
			return data;
		}
	}
}
