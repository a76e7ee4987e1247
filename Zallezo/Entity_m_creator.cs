using System;
using System.Collections.Generic;

namespace Zallezo
{
	/// <summary>
	/// Master table m_creator: the card creators and their signatures.
	/// </summary>
	public class Entity_m_creator
	{
		public List<Param> param = new List<Param>();

		[Serializable]
		public class Param
		{
			public int creator_id;
			public string signature;
		}
	}
}
