/*
 * Maps selection groups between Zallezo.data.SelectInfo and this client SelectInfo. listType and
 * listNo are copied as they are, and the nested selections are converted through
 * SelectData.ParseList on the way in and SelectData.ParseToServer on the way out. Each group thus
 * holds a list of selections, and each selection holds a list of cards.
 */
using System.Collections.Generic;
using Zallezo.data;

namespace Zallezo
{
	public class SelectInfo
	{
		public int listType;
		public int listNo;
		public List<SelectData> selectDataList;

		public SelectInfo()
		{
			this.selectDataList = new List<SelectData>();
			return;
		}

		public SelectInfo(Zallezo.data.SelectInfo info)
		{
			this.listType = info.listType;
			this.listNo = info.listNo;
			// A null nested list becomes an empty list, which ParseToServer relies on when it
			// enumerates selectDataList.
			this.selectDataList = info.selectDataList != null ? SelectData.ParseList(info.selectDataList) : new List<SelectData>();
			return;
		}

		public static List<SelectInfo> ParseList(List<Zallezo.data.SelectInfo> selectInfoList)
		{
			List<Zallezo.data.SelectInfo>.Enumerator enumerator;
			var infos = new List<SelectInfo>();
			// A null selectInfoList throws here; otherwise entries are converted one by one in
			// input order.
			enumerator = selectInfoList.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					var current = enumerator.Current;
					infos.Add(new SelectInfo(current));
				}
			}
			finally
			{
				enumerator.Dispose();
			}
			return infos;
		}

		public static Zallezo.data.SelectInfo ParseToServer(SelectInfo info)
		{
			Zallezo.data.SelectInfo serverData;
			List<SelectData>.Enumerator enumerator;
			serverData = new Zallezo.data.SelectInfo();
			serverData.listType = info.listType;
			serverData.listNo = info.listNo;
			// Built fresh on every call, so the returned object shares no list with info.
			serverData.selectDataList = new List<Zallezo.data.SelectData>();
			enumerator = info.selectDataList.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					var current = enumerator.Current;
					serverData.selectDataList.Add(SelectData.ParseToServer(current));
				}
			}
			finally
			{
				enumerator.Dispose();
			}
			return serverData;
		}
	}
}
