using System;
using System.Collections.Generic;

namespace Zallezo
{
	/// <summary>
	/// The table of the local-data test scene: id and name per row.
	/// </summary>
	public class Entity_TestData
	{
		public List<Param> param = new List<Param>();

		[Serializable]
		public class Param
		{
			public int id;
			public string name;
		}
	}
}
