/*
 * Connects the Prime31 Google billing plugin to StoreManager. The constructor subscribes private
 * handlers to the plugin's static events, and most handlers log and forward to
 * StoreManager.Instance. Inventory results are converted from plugin types into SellItemInfo and
 * CommonPurchaseData lists first. The purchase-succeeded and both consume events are only logged.
 * Each new instance adds another set of subscriptions and none are removed here, so only one
 * instance should exist if each event is to be forwarded once.
 */
using UnityEngine;
using Zallezo;
using System.Collections.Generic;

public class StoreEventHandler : object {
    public StoreEventHandler() {
        Prime31.GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        Prime31.GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
        Prime31.GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        Prime31.GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        Prime31.GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
        Prime31.GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        Prime31.GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        Prime31.GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        Prime31.GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }

    private void billingSupportedEvent() {
        Debug.Log( "billingSupportedEvent" );

        StoreManager.Instance.BillingSupportedEvent();
    }


    private void billingNotSupportedEvent( string error ) {
        Debug.Log( "billingNotSupportedEvent: " + error );

        StoreManager.Instance.BillingNotSupportedEvent(error);
    }


    /// <summary>
    /// Either list may be empty, and StoreManager still gets two lists, possibly empty.
    /// </summary>
    private void queryInventorySucceededEvent( List<Prime31.GooglePurchase> purchases, List<Prime31.GoogleSkuInfo> skus ) {
        Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
        Prime31.Utils.logObject( purchases );
        Prime31.Utils.logObject( skus );

        List<SellItemInfo> skuList = new List<SellItemInfo>();
        // Only price and productId are copied from each SKU; its other fields are not passed on.
        foreach(var sku in skus) {
            SellItemInfo info = new SellItemInfo();
            info.price = sku.price;
            info.productId = sku.productId;
            skuList.Add( info );
        }

        List<CommonPurchaseData> purchaseList = new List<CommonPurchaseData>();
        foreach(var purchase in purchases) {

            // Each purchase's state is mapped through CommonPurchaseData.ConvState, so unmapped
            // plugin states arrive as None.
            CommonPurchaseData temp = new CommonPurchaseData( purchase );
            purchaseList.Add( temp );
        }

        StoreManager.Instance.GetProductListSucceededEvent( purchaseList, skuList );
    }


    private void queryInventoryFailedEvent( string error ) {
        Debug.Log( "queryInventoryFailedEvent: " + error );

        StoreManager.Instance.GetProductListFailedEvent(error);
    }


    private void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature ) {
        Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );

        // The raw purchase JSON and signature are passed on unparsed, so StoreManager handles any
        // check before the purchase is treated as done.
        StoreManager.Instance.PurchaseCompleteAwaitingVerificationEvent(purchaseData, signature);
    }


    private void purchaseSucceededEvent( Prime31.GooglePurchase purchase ) {
        // Logged only; StoreManager receives no call for this event.
        Debug.Log( "purchaseSucceededEvent: " + purchase );
    }


    private void purchaseFailedEvent( string error, int response ) {
        Debug.Log( "purchaseFailedEvent: " + error + ", response: " + response );

        // The plugin's numeric response code is forwarded with the message.
        StoreManager.Instance.PurchaseFailedEvent(error, response);
    }


    private void consumePurchaseSucceededEvent( Prime31.GooglePurchase purchase ) {
        // Logged only; consumption results, success or failure, are not passed to StoreManager.
        Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
    }


    private void consumePurchaseFailedEvent( string error ) {
        Debug.Log( "consumePurchaseFailedEvent: " + error );
    }
}
