/*
 * Offers the player one more deck slot. The count label shows the user's current maxDeckNum going
 * to one more, and the price label shows the price of the first sale item of type Deck. Create
 * adds the given yes and no callbacks to the buttons after the dialog opens.
 */
using System;
using Zallezo.ProtocolService;

namespace Zallezo
{
	public class DialogLackDeckLimit : DialogBase
	{
		public static readonly string ItemProductId = "zallezo.test.expand.deck.limit";

		public UILabel ItemNumLabel;
		public GLStandardButton noButton;
		public GLStandardButton yesButton;
		public UILabel priceLabel;

		public static void Create(EventDelegate.Callback yesEvent, EventDelegate.Callback noEvent)
		{
			DialogData data = new DialogData()
			{
				type = DialogType.DialogLackDeckLimit
			};

			DialogLackDeckLimit dialog = MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data, true) as DialogLackDeckLimit;
			// EventDelegate.Add appends the callbacks to each button's existing onClick list.
			EventDelegate.Add(dialog.noButton.onClick, noEvent);
			EventDelegate.Add(dialog.yesButton.onClick, yesEvent);
		}

		public override void InitUI()
		{
			base.InitUI();
			
			SetItemNum(MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.maxDeckNum);
			InitPrice();

		}

		public void SetItemNum(int num)
		{
			// For example, a maxDeckNum of 5 shows "5 -> 6".
			ItemNumLabel.text = num.ToString() + " -> " + (num + 1).ToString();
		}

		private void InitPrice()
		{
			// No Deck (deck slot) sale item leaves the price label unchanged.
			var item = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSellItemList().Find (a => a.objectType == (int)ItemType.Deck);
			if(item == null)
				return;
			priceLabel.text = item.price;
		}
	}
}
