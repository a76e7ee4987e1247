/*
 * Serializable response envelope with the same four fields as CommonRequest.
 */
using System;

namespace Zallezo.data
{
	[Serializable]
	public class CommonResponse
	{
		public string battle_id;
		public int user_id; /* 要求を追加 */
		public int seqId;
		public int result;
	}
}
