using System;
using System.Collections.Generic;

namespace Zallezo
{
	/// <summary>
	/// Master table m_basic_deck: the ready-made decks, one row per card kind of a deck (deck_no);
	/// every row of a deck repeats its name and champion.
	/// </summary>
	public class Entity_m_basic_deck
	{
		public List<Param> param = new List<Param>();

		[Serializable]
		public class Param
		{
			public int deck_no;
			public string deck_name;
			public int champion_mid;
			public int mid;
			public int num;
		}
	}
}
