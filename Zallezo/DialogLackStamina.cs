/*
 * Asks whether to use a stamina item. InitUI shows the held count of item 8 going to one less, and
 * Create adds the yes and no callbacks to the buttons after the dialog opens.
 */
using System;
using Zallezo.ProtocolService;

namespace Zallezo
{
	public class DialogLackStamina : DialogBase
	{
		public UILabel ItemNumLabel;
		public UISprite ItemIcon;
		public GLStandardButton noButton;
		public GLStandardButton yesButton;

		public static void Create(EventDelegate.Callback yesEvent, EventDelegate.Callback noEvent)
		{
            DialogData data = new DialogData()
            {
                type = DialogType.DialogLackStamina
            };

            DialogLackStamina dialog = MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data, true) as DialogLackStamina;
			// EventDelegate.Add appends these callbacks to whatever is already in each button's
			// onClick list.
			EventDelegate.Add(dialog.noButton.onClick, noEvent);
			EventDelegate.Add(dialog.yesButton.onClick, yesEvent);
			
		}

		public override void InitUI()
		{
			base.InitUI();
			
			SetItemNum(MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemNum(8));  // Zallezo.ProtocolService.Enum.ItemType.Stamina

		}

		public void SetItemNum(int num)
		{
			// For example, 3 shows "3 -> 2"; nothing limits the result, so 0 shows "0 -> -1".
			ItemNumLabel.text = num.ToString() +" -> "+ (num - 1).ToString();
		}

	}
}
