/*
 * Wraps one Prime31 Google Play purchase in a record that does not depend on the store plugin. The
 * constructor copies each plugin field and passes the purchase state through ConvState into the
 * local PurchaseState enum. All properties have private setters, so a record cannot change after
 * it is built.
 */
using UnityEngine;

public class CommonPurchaseData {
    public CommonPurchaseData( Prime31.GooglePurchase pcs ) {
        this.packageName = pcs.packageName;
        this.orderId = pcs.orderId;
        this.productId = pcs.productId;
        this.developerPayload = pcs.developerPayload;
        this.type = pcs.type;
        this.purchaseTime = pcs.purchaseTime;
        // The plugin enum and PurchaseState are separate types, so the state cannot be copied
        // directly and goes through ConvState.
        this.purchaseState = ConvState( pcs.purchaseState );
        this.purchaseToken = pcs.purchaseToken;
        this.signature = pcs.signature;
        this.originalJson = pcs.originalJson;

    }

    /// <summary>
    /// None is 0, the default for an unassigned field, and ConvState also returns it for any plugin
    /// state it does not map.
    /// </summary>
    public enum PurchaseState : int{
        None,
        Purchasing ,//未初期化
        Purchased ,//成功
        Canceled ,//キャンセル
        Failed ,//失敗
        Refunded ,//返金
        Restored ,//復帰
        Deferred ,//繰り越し
    }

    //アプリパッケージ名
    public string packageName { get; private set; }

    //トランザクションID、GPA.0000-4980-5846-54878で始まっていない時は「※※」
    public string orderId { get; private set; }

    //Purchase　or ResoreのID
    public string transactionId { get; private set; }
    //商品ID(Consumable(消費)/Non-Consumable(非消費))
    public string productId { get; private set; }

    //識別ID
    public string developerPayload { get; private set; }

    //サブスク　or　消費 or　非消費
    public string type { get; private set; }
    //購入時刻
    public long purchaseTime { get; private set; }
    public PurchaseState purchaseState { get; private set; }
    //購入トークン
    public string purchaseToken { get; private set; }
    public string signature { get; private set; }
    //購入レシート
    public string originalJson { get; private set; }

    /// <summary>
    /// Only Purchased, Canceled and Refunded have counterparts here, and every other plugin state
    /// falls to None. So Purchasing, Failed, Restored and Deferred are never produced from a Google
    /// purchase.
    /// </summary>
    public PurchaseState ConvState( Prime31.GooglePurchase.GooglePurchaseState state ) {
        PurchaseState ret = PurchaseState.None;

        switch(state){
        case Prime31.GooglePurchase.GooglePurchaseState.Purchased:
            ret = PurchaseState.Purchased;
            break;
        case Prime31.GooglePurchase.GooglePurchaseState.Canceled:
            ret = PurchaseState.Canceled;
            break;
        case Prime31.GooglePurchase.GooglePurchaseState.Refunded:
            ret = PurchaseState.Refunded;
            break;
        default:
            ret = PurchaseState.None;
            break;
        }

        return ret;
    }


}
