/*
 * Performs the same key/value copy as SpecificInfo but for Zallezo.data.StatusInfo: the
 * constructor copies both fields, and ParseList maps a server list entry by entry, keeping the
 * order.
 */
using System;
using System.Collections.Generic;

namespace Zallezo
{
	[Serializable]
	public class StatusInfo
	{
		public int statusKey;
		public int statusValue;


		public StatusInfo()
		{
		}
		
		public StatusInfo(Zallezo.data.StatusInfo info)
		{
			this.statusKey = info.statusKey;
			this.statusValue = info.statusValue;
		} 
		
		public static List<StatusInfo> ParseList(List<Zallezo.data.StatusInfo> statusList)
		{
			List<Zallezo.data.StatusInfo>.Enumerator enumerator;
			var infos = new List<StatusInfo>();
			// A null statusList throws here; an empty one yields an empty list.
			enumerator = statusList.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					var current = enumerator.Current;
					infos.Add(new StatusInfo(current));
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
