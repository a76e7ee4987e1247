namespace Zallezo
{
	/// <summary>
	/// What every message has: when it was sent, in unix seconds.
	/// </summary>
	public class MessageModel
	{
		public int senttime;
	}
}
