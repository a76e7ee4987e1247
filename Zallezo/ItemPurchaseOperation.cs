using UnityEngine;
using System;

namespace Zallezo
{
	/// <summary>
	/// One sale item in the item purchase dialog. A click marks it as picked and reports it
	/// through onClickCallback; ClickCancel clears the mark.
	/// </summary>
	public class ItemPurchaseOperation : MonoBehaviour
	{
		public UILabel nameLabel;
		public UILabel priceLabel;
		public GameObject selectedMark;

		public Action<ItemPurchaseOperation> onClickCallback;

		public string productId;
		public string price;

		public void Init(SellItemInfo item)
		{
			productId = item.productId;
			price = item.price;
			nameLabel.text = item.name;
			priceLabel.text = item.price;
			ClickCancel();
		}

		public void ClickCancel()
		{
			selectedMark.SetActive(false);
		}

		private void OnClick()
		{
			selectedMark.SetActive(true);
			if (onClickCallback != null)
				onClickCallback(this);
		}
	}
}
