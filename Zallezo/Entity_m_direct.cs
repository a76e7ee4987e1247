using System;
using System.Collections.Generic;
using Zallezo.csv;

namespace Zallezo
{
	/// <summary>
	/// Master table m_direct: a direction (direct_id) is the VFX rows sharing its id, played in
	/// direct_order.
	/// </summary>
	public class Entity_m_direct
	{
		public List<Param> param = new List<Param>();

		[Serializable]
		public class Param
		{
			public int direct_id;
			public int direct_order;
			public string name;
			public int vfx_id;
		}

		public static Entity_m_direct ParseCsvToData(string csvText)
		{
			Entity_m_direct data = new Entity_m_direct();
			data.param = CsvTable.Parse<Param>(csvText);
			return data;
		}

		/// <summary>
		/// Keeps the CSV as the local copy of this table; LocalMasterManager reads it on its next load.
		/// </summary>
		public static void UpdateLocalData(string csvText)
		{
			LocalMasterManager.SaveLocalData("m_direct", csvText);
		}
	}
}
