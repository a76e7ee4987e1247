/*
 * Holds the m_card master table as a list of Param rows, one per card, each carrying its text,
 * asset, rarity, faction, cost and stat fields. ParseCsvToData builds a filled table from CSV text
 * through CsvTable.
 */
using System;
using System.Collections.Generic;
using Zallezo.csv;

namespace Zallezo
{
	/// <summary>
	/// Master table m_card: one row per card, found by mid.
	/// </summary>
	public class Entity_m_card
	{
		public List<Param> param = new List<Param>();

		[Serializable]
		public class Param
		{
			public int mid;
			public string name_en;
			public string info_en;
			public string flavor_text;
			public string asset_name;
			public int token;
			public int rarity;
			public int spell_type;
			public int series;
			public int faction;
			public int mana_cost;
			public int power;
			public int health;
			public int tribe;
			public int creator_id;
			public int icon_type;
		}

		public static Entity_m_card ParseCsvToData(string csvText)
		{
			Entity_m_card data = new Entity_m_card();
			// Replaces the empty list created with the object by the rows CsvTable parses for
			// Param.
			data.param = CsvTable.Parse<Param>(csvText);
			return data;
		}
	}
}
