namespace Zallezo
{
	/// <summary>
	/// A gift waiting in the present box: the item, when it was given (unix seconds) and why.
	/// </summary>
	public class PresentInfo
	{
		public ItemInfo itemInfo;
		public int presentTime;
		public string reason;
	}
}
