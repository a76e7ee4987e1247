/*
 * Opens the card detail dialog through DialogManager, passing the card name and ability text under
 * fixed keys, with the background and multiple-same-dialog flags both turned off.
 */
using UnityEngine;
using Zallezo.ProtocolService;

namespace Zallezo
{
	public class DialogCardDetail : DialogBase 
	{
		public static void Create(string name, string info)
		{
			DialogData data = new DialogData ();
			data.type = DialogType.DialogCardDetail;
			data.textData.Add ("CardName", name);
			data.textData.Add ("CardAbility", info);

			data.isNeadBackGroud = false;
			data.multiSameDialog = false;
			MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data, true);
		}
	}
}
