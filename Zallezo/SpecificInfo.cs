/*
 * Holds one key/value status pair copied from the server type Zallezo.data.SpecificInfo; ParseList
 * converts a whole server list into client objects in the same order.
 */
using System;
using System.Collections.Generic;

namespace Zallezo
{
	[Serializable]
	public class SpecificInfo
	{
		public int statusKey;
		public int statusValue;

		
		public SpecificInfo()
		{
		}
		
		public SpecificInfo(Zallezo.data.SpecificInfo info)
		{
			this.statusKey = info.statusKey;
			this.statusValue = info.statusValue;
		} 
		
		public static List<SpecificInfo> ParseList(List<Zallezo.data.SpecificInfo> specificList)
		{
			List<Zallezo.data.SpecificInfo>.Enumerator enumerator;
			var infos = new List<SpecificInfo>();
			// A null specificList throws here; an empty one yields an empty list.
			enumerator = specificList.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					var current = enumerator.Current;
					infos.Add(new SpecificInfo(current));
				}
			}
			finally
			{
				enumerator.Dispose();
			}
			return infos;
		}
		
	}
}
