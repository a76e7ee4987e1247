/*
 * Prompts about a stamina item. InitUI shows the held count of item 8 as a plain number, and
 * Create adds the yes and no callbacks to the buttons once the dialog has opened.
 */
using System;
using Zallezo.ProtocolService;
using UnityEngine;

namespace Zallezo
{
	public class DialogLackStaminaItem : DialogBase
	{
		public UILabel ItemNumLabel;
		public UISprite ItemIcon;
		public GLStandardButton noButton;
		public GLStandardButton yesButton;

		public static void Create(EventDelegate.Callback yesEvent, EventDelegate.Callback noEvent)
		{
			DialogData data = new DialogData()
			{
				type = DialogType.DialogLackStaminaItem
			};

			DialogLackStaminaItem dialog = MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data, true) as DialogLackStaminaItem; 
			// Add appends to onClick, so any delegates already on the buttons still run.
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
            // Only the current count is shown, with no before-and-after arrow.
            ItemNumLabel.text = num.ToString();
		}

	}
}
