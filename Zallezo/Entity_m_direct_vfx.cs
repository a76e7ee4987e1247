using System;
using System.Collections.Generic;
using Zallezo.csv;

namespace Zallezo
{
	/// <summary>
	/// Master table m_direct_vfx: one VFX (vfx_id) with its type and prefab file name.
	/// </summary>
	public class Entity_m_direct_vfx
	{
		public List<Param> param = new List<Param>();

		[Serializable]
		public class Param
		{
			public int vfx_id;
			public int vfx_type;
			public string file_name;
			public string name;
		}

		public static Entity_m_direct_vfx ParseCsvToData(string csvText)
		{
			Entity_m_direct_vfx data = new Entity_m_direct_vfx();
			data.param = CsvTable.Parse<Param>(csvText);
			return data;
		}

		/// <summary>
		/// Keeps the CSV as the local copy of this table; LocalMasterManager reads it on its next load.
		/// </summary>
		public static void UpdateLocalData(string csvText)
		{
			LocalMasterManager.SaveLocalData("m_direct_vfx", csvText);
		}
	}
}
