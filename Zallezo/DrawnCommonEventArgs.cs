using System;

namespace Zallezo
{
	/// <summary>
	/// Event data of a DrawnCommon element: what happened and to which object.
	/// </summary>
	public class DrawnCommonEventArgs : EventArgs
	{
		public DrawnCommonEventType type;
		public object data;

		public DrawnCommonEventArgs(DrawnCommonEventType type, object data)
		{
			this.type = type;
			this.data = data;
		}
	}
}
