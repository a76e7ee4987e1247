/*
 * Serializable request envelope holding user, battle and sequence identifiers with a result.
 */
using System;

namespace Zallezo.data
{
	[Serializable]
	public class CommonRequest
	{
		public int user_id;
		public string battle_id;
		public int seqId;
		public int result;
	}

}
