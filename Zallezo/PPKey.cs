/*
 * Key strings for values stored on the device: login and social ids, data and asset versions,
 * sound and quality settings, tutorial visit flags, debug server settings and purchase-restore
 * test data. Only the string value identifies stored data, and it can differ from the field name,
 * as with AssetbundleListVer. Changing a string leaves any data saved under the old string unread.
 */
namespace Zallezo
{
	public class PPKey
	{
		public PPKey ()
		{
		}


		// Introにて使用
		public static string LoginId = "loginId";
		// 【Dev用デバッグ】デバッグ機能使用時のログイン済アカウントを利用するために必要
		public static string LoginIdEditor = "loginId_editor";


        public static string SocialType = "social_type";
        // フォローのリストに、SNSのユーザIDとして保存しておく為に必要
        public static string SocialId = "social_id";

        /// <summary>
		/// マスターデータのキー
		/// </summary>
		public static string MasterEntityVerHeader = "masterdata_entity_version_";

        public static string CommonShaderVer = "common_shader_version";
        public static string MasterDataVer = "masterdata_version";
		public static string AssetbundleListVer = "asseetbundle_list_version";

        // PlayerPrefs
        public static string BgmVolume = "bgm_volume";
        public static string SeVolume = "se_volume";
        public static string VfxOff = "vfx_off";
        public static string QualityLow = "quality_low";

        public static string CurrentPurchasePrice = "current_purchase_price";
        public static string DebugNumPurchased = "debug_num_purchased";

        public static string LastUseDeck = "last_use_deck";

        // チュートリアル用
        public static string VisitDuel = "visit_duel";
        public static string VisitGambit = "visit_gambit";
        public static string VisitMainMenu = "visit_mainmenu";
        public static string VisitNormalMatch = "visit_normalmatch";
        public static string VisitPractice = "visit_practice";

        // デバッグ用
        public static string CustomHost = "custom_host";
        public static string CustomPort = "custom_port";
        public static string DebugLogLevel = "debug_log_level";
        public static string HideDebugLogTypes = "hide_debug_log_types";

        public static string FirstLogin = "first_login";

        /// 課金復元テスト用
        public static string IncompleteItemId = "incomplete_item_id";
        public static string IncompleteReceipt = "incomplete_receipt";
        public static string IncompletePurchaseData = "incomplete_purchase_data";
        public static string IncompleteSignature = "incomplete_signature";

        public static string SkipAssetLoading = "skip_asset_loading";
    }
}
