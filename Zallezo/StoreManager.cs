/*
 * Runs in-app purchases through Google billing, with a server request before and after the store
 * step. Initialize starts billing and waits for either support event, and UpdateSellItemListPrices
 * queries the store and writes prices into the model's sell items. A buy goes BuyItem, then
 * StartNewBuy, which sends a first request. On success OnPreSendResponse opens the store purchase,
 * and the store's verification event runs CoBuyItem, which posts the purchase data and signature
 * so OnBuyItemResponse can consume the product and update the item list. In test mode the store is
 * skipped and CoBuyItem runs at once. currentItem is shared by every step, so it must name the
 * item being bought until the server answers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zallezo.ProtocolService;
using Prime31;

namespace Zallezo
{
	/// <summary>
	/// Holds no state and takes no arguments; nothing creates one (Start creates the global
	/// StoreEventHandler that subscribes the billing events).
	/// </summary>
	class StoreEventHandler
	{
		public StoreEventHandler()
		{
		}
	}

	/** @brief Storeとの通信管理
		
		トランザクション管理サーバと通信して、レスポンスを渡す。
		課金中は課金ボタンを押せないよう、排他処理を行う。
	 */
	public class StoreManager : MonoBehaviourSingleton<StoreManager>
	{
		/// <summary>
		/// Set in Start and not read again in this class, so it only keeps the created handler
		/// referenced.
		/// </summary>
		static global::StoreEventHandler handler;
		/// <summary>
		/// When true, UpdateSellItemListPrices and OnPreSendResponse skip the store, and requests
		/// go out without payFlag.
		/// </summary>
		public bool isTest
		{
			get
			{
				return SystemSetting.throughPurchase;
			}
		}
		/// <summary>
		/// Empty when no item is queued; CallbackBuyComplete chains another purchase only when this
		/// is non-empty.
		/// </summary>
		string nextItemId
		{
			get
			{
				return nextItem != null ? nextItem.productId : string.Empty;
			}
		}
		string nextItemPrice
		{
			get
			{
				return nextItem != null ? nextItem.price : "$0.00";
			}
		}
		string currentItemId
		{
			get
			{
				return currentItem != null ? currentItem.productId : string.Empty;
			}
		}
		/// <summary>
		/// Falls back to "$0.00", the same placeholder GetProductListSucceededEvent writes for
		/// unpriced items.
		/// </summary>
		string currentItemPrice
		{
			get
			{
				return currentItem != null ? currentItem.price : "$0.00";
			}
		}
		/// <summary>
		/// Guards against overlapping buys: BuyItem cancels while it is true. Written only through
		/// SetProcessing.
		/// </summary>
		private bool _isProcessing;
		private bool _isInitialized;
		/// <summary>
		/// One-shot listeners: CallbackBuyComplete and CallbackBuyCancel invoke them and then null
		/// them, so callers must set them again before each buy.
		/// </summary>
		public static Action<ProtocolServiceBase> onCompleteBuy;
		public static Action onCancelBuy;

		private Action updateSellItemListPricesCallback;
		private SellItemInfo nextItem = null;
		private SellItemInfo currentItem = null;

		/// <summary>
		/// Store purchase records, appended by GetProductListSucceededEvent and, before init, by
		/// ProductPurchaseAwaitingConfirmationEvent; RetryIncompletePurchase replays the Purchased
		/// ones.
		/// </summary>
		List<CommonPurchaseData> purchaseDataList = new List<CommonPurchaseData>();

		public override void Start()
		{
			handler = new global::StoreEventHandler();
		}

		/// <summary>
		/// 課金初期化
		/// </summary>
		public IEnumerator Initialize()
		{
			// Both billing support events set _isInitialized, so this loop ends whether or not
			// billing is supported; if neither event arrives it keeps waiting one frame at a time.
			if (!_isInitialized)
			{
				GoogleIAB.init(SystemSetting.publicKey);
				while (!_isInitialized)
				{
					yield return null;
				}
			}
			yield return null;
		}
		public void BillingSupportedEvent()
		{
			_isInitialized = true;
		}
		public void BillingNotSupportedEvent(string error)
		{
			_isInitialized = true;
		}

		public void UpdateSellItemListPrices(Action callback)
		{
			updateSellItemListPricesCallback = callback;

			// Test mode feeds empty lists to the success handler, which leaves every sell item
			// priced "$0.00" and still fires the callback.
			if (isTest)
			{
				GetProductListSucceededEvent(new List<CommonPurchaseData>(), new List<SellItemInfo>());
			}
			else
			{
				updateSellItemListPricesCallback = callback;
				List<string> productList = new List<string>();
				foreach (SellItemInfo siinfo in MonoBehaviourSingleton<ApplicationModel>.Instance.GetSellItemList())
				{
					productList.Add(siinfo.productId);
				}

				// The answer arrives later through GetProductListSucceededEvent or
				// GetProductListFailedEvent, and either one fires the stored callback.
				GoogleIAB.queryInventory(productList.ToArray());
			}
		}

		public void GetProductListSucceededEvent(List<CommonPurchaseData> cpdList, List<SellItemInfo> siiList)
		{
			// Appended, not replaced, so repeated queries can add the same purchase more than
			// once.
			purchaseDataList.AddRange(cpdList);

			foreach (var info in MonoBehaviourSingleton<ApplicationModel>.Instance.sellItemList)
			{
				// Reset first so items the store did not return show "$0.00" and not a stale
				// price; e.g. if one of three product ids comes back, the other two read "$0.00".
				info.price = "$0.00";
				SellItemInfo siilInfo = siiList.Find((a) => a.productId == info.productId);
				if (siilInfo != null)
				{
					info.price = siilInfo.price;
				}
			}
			// Run and then cleared so a later event cannot fire the same callback twice.
			if (updateSellItemListPricesCallback != null)
			{
				updateSellItemListPricesCallback();
				updateSellItemListPricesCallback = null;
			}
		}

		/// <summary>
		/// Prices stay as they were on failure, but the caller is still released.
		/// </summary>
		public void GetProductListFailedEvent(string error)
		{
			if (updateSellItemListPricesCallback != null)
			{
				updateSellItemListPricesCallback();
				updateSellItemListPricesCallback = null;
			}
		}


		/// <summary>
		/// アイテム購入
		/// </summary>
		public void BuyItem(string productId)
		{
			// An unknown product id cancels the buy without sending any request.
			var siinfo = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSellItem(productId);
			if (siinfo == null)
			{
				CallbackBuyCancel();
			}
			else
			{
				this.BuyItem(siinfo);
			}
		}


		public void BuyItem(SellItemInfo siinfo)
		{

			// A second buy while one is running is cancelled, not queued.
			if (_isProcessing)
			{
				this.CallbackBuyCancel();
				return;
			}
			try
			{
				// Must be set before StartNewBuy because both requests read productId and price
				// from currentItem.
				currentItem = siinfo;

				StartNewBuy();
			}
			catch (Exception e)
			{
				this.showAlert("Error " + e.Message);
				this.CallbackBuyCancel();
			}
		}


		/// <summary>
		/// 購入処理開始
		/// </summary>
		public void StartNewBuy()
		{

			// The first request carries no signature or purchase data; the server's result decides
			// whether the store purchase may start.
			var service = new BuyItemService();
			service.request.signature = string.Empty;
			service.request.responseData = string.Empty;
			service.request.productId = currentItemId;
			service.request.payType = BuyItemService.TYPE_GOOGLE;
			service.request.price = currentItemPrice;
			if (!isTest)
			{
				service.request.payFlag = 1;//バリデーション
			}
			service.onReceiveResponse += OnPreSendResponse;
			Debug.Log(" productId:" + service.request.productId + " price:" + service.request.price + "payType:" + service.request.payType);
			ProtocolManager.Request(service);


		}

		private void OnPreSendResponse(ProtocolServiceBase preSendService)
		{
			// Result 0 means success; any other value alerts and cancels.
			if (((BuyItemService.Response)preSendService.responseObject).result == 0)
			{
				if (isTest)
				{
					//購入プロセスが走らないので、フラグを自分で建てる
					SetProcessing(true);
					// Test purchases send the fixed string "test" and the Apple pay type in place
					// of real store data.
					StartCoroutine(CoBuyItem("test", "test", BuyItemService.TYPE_APPLE));
				}
				else
				{
					// The flow continues in PurchaseCompleteAwaitingVerificationEvent or
					// PurchaseFailedEvent once the store answers.
					GoogleIAB.purchaseProduct(currentItemId);
				}
			}
			else
			{
				this.showAlert("Purchase failed.");
				this.CallbackBuyCancel();
			}

			//ハンドラの後始末
			preSendService.onReceiveResponse -= OnPreSendResponse;
			preSendService.onReceiveResponseError -= OnPreSendResponse;
		}

		//クライアント課金情報発送

		public IEnumerator RetryIncompletePurchase()
		{
			// Nothing to retry when no store purchase records were collected.
			if (purchaseDataList == null || purchaseDataList.Count == 0)
			{
				yield break;
			}

			this.SetProcessing(true);

			// Only records in Purchased state are resent, and items no longer in the sell list are
			// skipped.
			foreach (var cpd in purchaseDataList.FindAll((a) => a.purchaseState == CommonPurchaseData.PurchaseState.Purchased))
			{

				SellItemInfo siinfo = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSellItem(cpd.productId);
				if (siinfo == null)
				{
					continue;
				}

				// Switched per record because CoBuyItem takes the product id and price from
				// currentItem.
				currentItem = siinfo;

				// Waits for each request to finish before the next record, so currentItem is not
				// overwritten mid-request.
				yield return StartCoroutine(CoBuyItem(cpd.originalJson, cpd.signature, BuyItemService.TYPE_GOOGLE));
			}

			SetProcessing(false);
			yield return null;
		}

		public void PurchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
		{
			StartCoroutine(CoBuyItem(purchaseData, signature, BuyItemService.TYPE_GOOGLE));
		}

		public void ProductPurchaseAwaitingConfirmationEvent(CommonPurchaseData cpd)
		{
			if (!_isInitialized)
			{
				// Before init the record is kept for RetryIncompletePurchase; after init the event
				// does nothing.
				purchaseDataList.Add(cpd);
				return;
			}
		}


		public void PurchaseFailedEvent(string error, int response = 0)
		{
			this.CallbackBuyCancel();
		}


		/// <summary>
		/// Second request, carrying the store data and signature for currentItem; the response
		/// handlers run while the request is awaited, and the processing flag is cleared once it
		/// returns.
		/// </summary>
		private IEnumerator CoBuyItem(string purchaseData, string signatureOrReceipt, int type)
		{
			BuyItemService service = new BuyItemService();
			service.request.signature = signatureOrReceipt;
			service.request.responseData = purchaseData;
			service.request.productId = currentItemId;
			service.request.payType = type;
			service.request.price = currentItemPrice;
			if (!isTest)
			{
				service.request.payFlag = 1;//バリデーション
			}

			service.onReceiveResponse += this.OnBuyItemResponse;
			service.onReceiveResponseError += OnBuyItemResponseError;

			yield return ProtocolManager.Request(service);


			this.SetProcessing(false);

		}
		private IEnumerator CoBuyItemApple(string receipt)
		{
			yield return null;
		}




		protected void OnBuyItemResponse(ProtocolServiceBase service)
		{

			if (((BuyItemService.Response)service.responseObject).result == 0)
			{
				var res = (BuyItemService.Response)service.responseObject;
				// The product is consumed only after the server accepts the purchase.
				GoogleIAB.consumeProduct(currentItemId);

				// The server's item list replaces the model's list as a whole.
				MonoBehaviourSingleton<ApplicationModel>.Instance.itemInfoList = res.itemInfoList;

				Analytics.SendPayment((BuyItemService)service);
				CallbackBuyComplete(service);
			}
			else
			{
				this.showAlert("Purchase failed.");
				this.CallbackBuyCancel();
			}

			//ハンドラの後始末
			service.onReceiveResponse -= this.OnBuyItemResponse;
			service.onReceiveResponseError -= OnBuyItemResponseError;

		}

		public void OnBuyItemResponseError(ProtocolServiceBase service)
		{
			showAlert("OnBuyItemResponseError " + service.errorMessage);
			//ハンドラの後始末
			service.onReceiveResponse -= this.OnBuyItemResponse;
			service.onReceiveResponseError -= OnBuyItemResponseError;
		}

		/// <summary>
		/// Locks on this instance, the same lock showAlert takes.
		/// </summary>
		public void SetProcessing(bool isProcessing)
		{
			lock (this)
			{
				this._isProcessing = isProcessing;
			}
		}



		private void CallbackBuyComplete(ProtocolServiceBase service)
		{
			//次のアイテムがあるなら処理を継続する
			if (!string.IsNullOrEmpty(nextItemId))
			{
				//コールバック継続
				BuyItem(nextItemId);
				//確実に別のアイテム購入IDをセットし直す
				nextItem = null;
				return;
			}
			// Reached only when no further item is queued.
			if (onCompleteBuy != null)
			{
				onCompleteBuy(service);
				onCompleteBuy = null;
			}
		}
		/// <summary>
		/// Does nothing if no listener is set, and a listener fires at most once.
		/// </summary>
		private void CallbackBuyCancel()
		{
			if (onCancelBuy != null)
			{
				onCancelBuy();
				onCancelBuy = null;
			}
		}

		public void showAlert(string str)
		{
			// Errors from creating the dialog or stopping the loading circle are swallowed, so an
			// alert never throws into the purchase flow.
			try
			{
                lock (this)
                {
				DialogBelt.Create(str, null, "OK", NGUIText.Alignment.Left);
                    LoadingCircle.Stop(true);
                }
			}
			catch (Exception)
			{

			}
		}
		/// <summary>
		/// Unbinds the billing service that GoogleIAB.init started in Initialize.
		/// </summary>
		public void OnApplicationQuit()
		{
			GoogleIAB.unbindService();
		}
	}
}
