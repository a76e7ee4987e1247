/*
 * Shows store items of one kind for purchase. Create stores the "Type" text and opens the dialog,
 * then sets the callback, title and message. InitUI disables Confirm and fills the grid with one
 * ItemPurchaseOperation per matching sale item. Clicking an item selects it, enables Confirm and
 * cancels every other item. OnClosingCheck buys the selected item through StoreManager, or just
 * closes if nothing is selected. Purchase success and cancel both run the callback and close this
 * dialog type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zallezo.ProtocolService;

namespace Zallezo
{
	public class DialogItemPurchase : DialogBase  
	{
		public ItemPurchaseOperation purchasePrefab;
		public UIGrid grid;

		public GLStandardButton confirmButton;
		private ItemPurchaseOperation selectedItemOperation;
		/// <summary>
		/// Type text other than "Ladon" or "Item" leaves itemType at its default enum value.
		/// </summary>
		private ItemType itemType;

		private List<SellItemInfo> filteredSellItemList = new List<SellItemInfo>();

		public UILabel titleLabel;
		public UILabel messageLabel;

		private Action onBuyAndClose;

		[Serializable]
		public class colors
		{
			public Color white;
			public Color green;
		}

		public colors col;
		
		public override void InitUI()
		{
			confirmButton.isEnabled = false;
			UpdateSellItemList();
		}

		private void SetInfo(string title, string message)
		{
			titleLabel.text = title;
			messageLabel.text = message;
		}

		public static void Create(string title, string message,string type, Action callback = null)
		{
			DialogData data = new DialogData();
			data.type = DialogType.DialogItemPurchase;
			data.textData.Add("Type", type);
			data.eventData.Add("Close", null);
			DialogItemPurchase dialog = MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data, true) as DialogItemPurchase;
			// The callback and labels are set on the instance that OpenDialog returned, after the
			// dialog has opened.
			dialog.onBuyAndClose = callback;
			dialog.SetInfo (title,message);
		}

		public void UpdateSellItemList()
		{
			if (dialogData.textData["Type"] == "Ladon") {
				itemType = ItemType.LadonHeart;
			} else if (dialogData.textData["Type"] == "Item") {
				itemType = ItemType.Stamina;
			}
			// Only sale items whose objectType equals the chosen ItemType are kept.
			filteredSellItemList = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSellItemList().FindAll(a => a.objectType == (int)itemType);
			// The grid is placed at a fixed local position before items are added.
			grid.transform.localPosition = new Vector3 (0f, -70f, 0f);
		
			int num = 0;
			foreach (SellItemInfo item in filteredSellItemList)
			{
				GameObject itemObject = NGUITools.AddChild(grid.gameObject,purchasePrefab.gameObject);

				ItemPurchaseOperation itemOperation = itemObject.GetComponent<ItemPurchaseOperation>();

				itemOperation.Init(item);
				itemOperation.onClickCallback = ClickObject;
				// Reposition runs once for each added item.
				grid.Reposition();
			}
			// Needs a UIScrollView on the grid's own object, and resets the scroll after the grid
			// has been filled.
			grid.gameObject.GetComponent<UIScrollView>().ResetPosition();
		}

		/**
		 * @brief when closing, get item
		 */
		public void OnClosingCheck()
		{
			if (selectedItemOperation != null)
			{
				// The loading circle started here is stopped by OnCompleteBuy or OnCancelBuy.
				LoadingCircle.Play();
				ItemPurchase(selectedItemOperation.productId, selectedItemOperation.price);
			}
			else
			{
				MonoBehaviourSingleton<DialogManager>.Instance.Complete();
			}
		}

		/**
		 * @brief called when click object.
		 */ 
		public void ClickObject(ItemPurchaseOperation itemOp)
		{
			//- select item
			selectedItemOperation = itemOp;
			confirmButton.isEnabled = true;

			//- cancel other button pressed flag
			foreach(Transform child in grid.transform)
			{
				ItemPurchaseOperation itemPurchaseOperation = child.GetComponent<ItemPurchaseOperation>();
				// Every grid child must have an ItemPurchaseOperation, otherwise ClickCancel is
				// called on null.
				if (itemPurchaseOperation != itemOp)
				{
					itemPurchaseOperation.ClickCancel();
				}
			}
		}
		
		/**
		 * @brief Item Purchase Do
		 */
		public void ItemPurchase(string productId, string price)
		{
			// StoreManager's callbacks are static fields, assigned just before BuyItem so that
			// this dialog receives the result.
			StoreManager.onCompleteBuy = OnCompleteBuy;
			StoreManager.onCancelBuy = OnCancelBuy;
			MonoBehaviourSingleton<StoreManager>.Instance.BuyItem(productId);
		}

		/**
		 * @brief Call Buy Item Success
		 */
		public void OnCompleteBuy(ProtocolServiceBase service)
		{
			if (service.responseObject is BuyItemService.Response)
			{
				var data = (BuyItemService.Response)service.responseObject;
				// The footer is refreshed only after a BuyItemService response.
				MonoBehaviourSingleton<FooterController>.Instance.FooterUpdate();
				LoadingCircle.Stop();
				if (onBuyAndClose != null) {
					onBuyAndClose ();
				}
				MonoBehaviourSingleton<DialogManager>.Instance.Complete(DialogType.DialogItemPurchase, false);
			}
		}

		/**
		 * @brief Call Buy Item Cancel
		 */
		public void OnCancelBuy()
		{
			Debug.Log("Purchase canceled.");
			LoadingCircle.Stop();
			// The callback runs on cancel as well as on success, so callers see it on either
			// outcome.
			if (onBuyAndClose != null) {
				onBuyAndClose ();
			}
			MonoBehaviourSingleton<DialogManager>.Instance.Complete(DialogType.DialogItemPurchase, false);
		}
	}
}
