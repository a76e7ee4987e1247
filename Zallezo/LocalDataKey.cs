namespace Zallezo
{
    public class LocalDataKey
    {
        // アイテム管理用のキー
        public const string MARKET_PURCHASED_ITEM_KEY = "marketPurchasedItem";

        /// 課金復元チェック用の項目

        /// <summary> 課金トランザクションに保存した課金アイテムID </summary>
        public const string INCOMPLETE_ITEMID = "INCOMPLETE_ITEMID";

        // Google Play の場合は Purchase Token
        /// <summary>  課金が完了していない場合に退避しておく Apple の Reciept </summary>
        public const string INCOMPLETE_PURCHASE_TOKEN = "INCOMPLETE_PURCHASE_TOKEN";

        // Google Play の場合は Reciept
        /// <summary> 課金が完了していない場合に退避しておく Apple の配分データ </summary>
        public const string INCOMPLETE_RECEIPT = "INCOMPLETE_RECEIPT";
    }

}
