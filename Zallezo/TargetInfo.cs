/*
 * Names a target by type and id, converting from the server's Zallezo.data.TargetInfo in the
 * constructor and back to that type in GetSendData.
 */
using System;

namespace Zallezo
{
	[Serializable]
	public class TargetInfo
	{
		public int targetType;
		public int targetId;
		
		public TargetInfo()
		{
		}
		
		public TargetInfo(int type, int id)
		{
			this.targetType = type;
			this.targetId = id;
		}

		public TargetInfo(Zallezo.data.TargetInfo info)
		{
			this.targetType = info.targetType;
			this.targetId = info.targetId;
		} 
		
		/// <summary>
		/// Builds a new server object on each call, so later edits to it do not change this
		/// instance.
		/// </summary>
		public Zallezo.data.TargetInfo GetSendData()
		{
			return new Zallezo.data.TargetInfo { targetType = this.targetType, targetId = this.targetId };
		}
	}
}
