/*
 * Converts selection data between the server type Zallezo.data.SelectData and this client type, in
 * both directions. The constructor copies the three count fields and turns each server card into a
 * DrawCardInfo. ParseList applies that constructor to a whole list, and ParseToServer reverses the
 * mapping card by card through DrawCardInfo.ParseToServer.
 */
using System.Collections.Generic;
using Zallezo.data;

namespace Zallezo
{
	public class SelectData
	{
		public int selectNum;
		public int selectNumMin;
		public int selectNumMax;
		public List<DrawCardInfo> cardList;

		/// <summary>
		/// Starts with an empty card list so ParseToServer can enumerate it without a null check.
		/// </summary>
		public SelectData()
		{
			this.cardList = new List<DrawCardInfo>();
			return;
		}

		public SelectData(Zallezo.data.SelectData info)
		{
			this.selectNum = info.selectNum;
			this.selectNumMin = info.selectNumMin;
			this.selectNumMax = info.selectNumMax;
			// A null server card list becomes an empty list rather than null.
			this.cardList = info.cardList != null ? DrawCardInfo.ParseList(info.cardList) : new List<DrawCardInfo>();
			return;
		}

		public static List<SelectData> ParseList(List<Zallezo.data.SelectData> selectDataList)
		{
			List<Zallezo.data.SelectData>.Enumerator enumerator;
			var infos = new List<SelectData>();
			// A null selectDataList throws here; otherwise the result has one entry per input
			// entry, in the same order.
			enumerator = selectDataList.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					var current = enumerator.Current;
					infos.Add(new SelectData(current));
				}
			}
			finally
			{
				enumerator.Dispose();
			}
			return infos;
		}

		public static Zallezo.data.SelectData ParseToServer(SelectData data)
		{
			Zallezo.data.SelectData serverData;
			List<DrawCardInfo>.Enumerator enumerator;
			serverData = new Zallezo.data.SelectData();
			serverData.selectNum = data.selectNum;
			serverData.selectNumMin = data.selectNumMin;
			serverData.selectNumMax = data.selectNumMax;
			// A fresh list is always created, even when data.cardList is empty, so the returned
			// server object never has a null card list.
			serverData.cardList = new List<Zallezo.data.CardInfo>();
			enumerator = data.cardList.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					var current = enumerator.Current;
					 serverData.cardList.Add(DrawCardInfo.ParseToServer(current));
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
