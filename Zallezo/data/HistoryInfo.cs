/*
 * Serializable history entry pairing a side with a message string.
 */
using System;

namespace Zallezo.data
{
	[Serializable]
	public class HistoryInfo
	{
		public int side; // 効果を受けたサイド
		public string message;
	}
}
