namespace Zallezo
{
	/// <summary>
	/// A deck entry as it is sent: the card and how many.
	/// </summary>
	public class SendCardData
	{
		public int mid;
		public int num;
	}
}
