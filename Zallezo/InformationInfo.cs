namespace Zallezo
{
	/// <summary>
	/// One news item of GameStart's informationList, as NewsData reads it: informationType and
	/// bannerType hold InformationType and BannerType values, informationTime is unix seconds.
	/// </summary>
	public class InformationInfo
	{
		public int informationType;
		public int bannerType;
		public string title;
		public string contents;
		public string informationUrl;
		public string bannerUrl;
		public int informationTime;
	}
}
