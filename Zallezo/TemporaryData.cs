namespace Zallezo
{
	/// <summary>
	/// The user picked in the friend, black and message lists, kept for the detail window and the
	/// dialogs that follow.
	/// </summary>
	public class TemporaryData : Singleton<TemporaryData>
	{
		public FriendInfo selectedFriend;
		public UserInfo selectedUser;
		public int selectedUserId;
		/// <summary>
		/// True when the selected user comes from the black list.
		/// </summary>
		public bool isBlockingUser;
	}
}
