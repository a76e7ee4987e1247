using System;

namespace Zallezo
{
	/// <summary>
	/// Event data of a drawn card or permanent: what happened and to which object.
	/// </summary>
	public class DrawnCardEventArgs : EventArgs
	{
		public DrawnCardEventType type;
		public object data;

		public DrawnCardEventArgs(DrawnCardEventType type, object data)
		{
			this.type = type;
			this.data = data;
		}
	}
}
