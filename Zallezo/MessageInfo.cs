namespace Zallezo
{
	/// <summary>
	/// One entry of the message box. state 0 is a message and 1 a friend request; readalready and
	/// protection are 1 once read or saved.
	/// </summary>
	public class MessageInfo : MessageModel
	{
		public int message_id;
		public int uid;
		public int title_id;
		public string subject;
		public int state;
		public int readalready;
		public int protection;
	}
}
