/*
 * Base for every request body. Each instance copies the static defaults into its own fields when
 * it is constructed, so defaults set later in ProtocolManager.Awake reach only requests built
 * afterwards.
 */
namespace Zallezo
{
    public class ProtocolRequest
    {
        public static int defaultLanguage = 40; // システムの言語設定
        public enum Platform { None, PC, iPhone, Android, };
        public static Platform defaultPlatform = Platform.None; // システムのプラットフォーム設定
        /// <summary>
        /// Read from AppVersionChecker once, when the class's static fields are initialized.
        /// </summary>
        public static int defaultVersion = AppVersionChecker.GetVersionInt();
        public static string defaultAdvertisingId = string.Empty;
        public static string defaultCountry = string.Empty;

        public int language = defaultLanguage;
        public int version = defaultVersion; // クライアントバージョン
        public int platform = (int)defaultPlatform; // PC, iPhone, Android
        public string advertisingId = defaultAdvertisingId; // 広告ID
        public string country = defaultCountry; // ISO-3166-1コード 日本→JP
    }
}
