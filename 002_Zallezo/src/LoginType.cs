namespace Zallezo
{
	public enum LoginType
	{
		/// <summary>
		/// Default is 0. Google is 3.
		/// </summary>
		Default,
		Facebook,
		Twitter,
		Google
	}
}
