/*
 * Builds a chat choice dialog with one button per chat entry. Each label is keyed by BUTTON_LABEL
 * plus a 1-based index, and each button's event is a separate copy of the same callback. When the
 * delegate is fetched, the clicked button is put into its first parameter.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo
{
	public class DialogChatBox : DialogBase
	{
		protected override EventDelegate GetEventDelegate(string buttonName, GameObject button = null)
		{
			if (!dialogData.eventData.ContainsKey(buttonName)) { return null; }

			EventDelegate ev = dialogData.eventData[buttonName];
			// Writing to parameters[0] needs the callback method to take at least one parameter.
			if (buttonName != null) { ev.parameters[0].obj = button; }
			return ev;
		}

		public static void Create(Dictionary<int, string> chatContents, EventDelegate callBack)
		{
			DialogData data = new DialogData();
			data.type = DialogType.DialogRadioChat;
	
			int index = 0;
			foreach (var content in chatContents)
			{
				// The index is incremented first, so the keys start at "1"; the dictionary's own
				// int keys are not used.
				index++;

				// Each button gets its own EventDelegate, so setting one button's parameter does
				// not overwrite another's.
				EventDelegate ev = new EventDelegate(callBack.target, callBack.methodName);
				
				string idx = index.ToString();
				data.textData.Add(BUTTON_LABEL + idx, content.Value);
				data.eventData.Add(idx, ev);
			}

			MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data, false);
		}
	}
}
