namespace Zallezo
{
	/// <summary>
	///　ニュース用データ
	/// </summary>
	public class NewsData
	{
		/// <summary>
		/// The explicit values matter because NewsData casts stored ints to these types.
		/// </summary>
		public enum EventType
		{
			WebView = 0,
			Simple,
			PresentBox
		}

		private InformationInfo _information;
		public EventType eventType;

		/// <summary>
		/// サーバから取ってきたデータ用コンストラクタ
		/// </summary>
		public NewsData(InformationInfo info)
		{
			_information = info;
			// News from the server always opens a web view.
			eventType = EventType.WebView;
		}

		/// <summary>
		/// デフォルトでボタンに割り当てる配信中の コンストラクタ
		/// </summary>
		public NewsData(string title, EventType evType)
		{
			_information = new InformationInfo();
			_information.title = title;
			// 0 is cast to BannerType by the bannerType getter. CreateNews only places the item if
			// that value is Big, Half or NoImage.
			_information.bannerType = 0;
			eventType = evType;
		}

		/// <summary>
		/// お知らせかキャンペーンか
		/// </summary>
		public InformationType informationType
		{
			get
			{
				return (InformationType)_information.informationType;
			}
		}

		/// <summary>
		/// バナーの形式（横いっぱい、半分、画像無し）
		/// </summary>
		public BannerType bannerType
		{
			get
			{
				return (BannerType)_information.bannerType;
			}
		}

		/// <summary>
		/// 外部サイトへのURL
		/// </summary>
		public string informationUrl
		{
			get
			{
				return _information.informationUrl;
			}
		}

		/// <summary>
		/// 画像データへのURL
		/// </summary>
		public string bannerUrl
		{
			get
			{
				return _information.bannerUrl;
			}
		}

		/// <summary>
		/// タイトル
		/// </summary>
		public string title
		{
			get
			{
				return _information.title;
			}
		}

		/// <summary>
		/// 簡易説明
		/// </summary>
		public string contents
		{
			get
			{
				return _information.contents;
			}
		}

		/// <summary>
		/// 期限（unix time）
		/// </summary>
		public int informationTime
		{
			get
			{
				return _information.informationTime;
			}
		}
	}

}
