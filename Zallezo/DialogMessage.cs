namespace Zallezo
{
	/// <summary>
	/// Shows one received message with the packs and cards that came with it, and the Save, Delete,
	/// Reply and Close buttons. Each button runs its callback, then the dialog closes.
	/// </summary>
	public class DialogMessage : DialogBase
	{
		private const string LABEL_MESSAGE = "Message";
		private const string LABEL_PACK_NUM = "PackNum";
		private const string LABEL_CARD_NUM = "CardNum";
		private const string BUTTON_SAVE = "Save";
		private const string BUTTON_DELETE = "Delete";
		private const string BUTTON_REPLY = "Reply";
		private const string BUTTON_CLOSE = "Close";

		/// <summary>
		/// saveLabel is the text of the Save button ("Save" or "UnSave"); a null callback leaves
		/// that button only closing the dialog.
		/// </summary>
		public static void Create(string message, int packNum, int cardNum, string saveLabel,
			EventDelegate.Callback save, EventDelegate.Callback delete, EventDelegate.Callback reply, EventDelegate.Callback close)
		{
			DialogData data = new DialogData();
			data.type = DialogType.DialogMessage;
			data.textData.Add(LABEL_MESSAGE, message);
			data.textData.Add(LABEL_PACK_NUM, packNum.ToString());
			data.textData.Add(LABEL_CARD_NUM, cardNum.ToString());
			data.textData.Add(BUTTON_LABEL + BUTTON_SAVE, saveLabel);
			data.eventData.Add(BUTTON_SAVE, MakeEvent(save));
			data.eventData.Add(BUTTON_DELETE, MakeEvent(delete));
			data.eventData.Add(BUTTON_REPLY, MakeEvent(reply));
			data.eventData.Add(BUTTON_CLOSE, MakeEvent(close));

			MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data, true);
		}

		private static EventDelegate MakeEvent(EventDelegate.Callback callBack)
		{
			return (callBack != null) ? new EventDelegate(callBack) : null;
		}
	}
}
