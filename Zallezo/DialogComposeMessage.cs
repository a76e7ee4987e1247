/*
 * Opens a message compose dialog addressed to a user. Whenever Send's delegate is fetched, the
 * dialog's UIInput is placed in its first parameter so the handler can read the typed text. If no
 * cancel callback is given, Cancel falls back to closing the current dialog through
 * DialogManager.Complete.
 */
using UnityEngine;

namespace Zallezo
{
	public class DialogComposeMessage : DialogBase
	{
		private const string BUTTON_SEND = "Send";
		private const string BUTTON_CANCEL = "Cancel";
		private const string LABEL_USER = "ToUser";

		private UIInput _input;

		protected override void Awake()
		{
			base.Awake();

			// Cached in Awake, which runs before any button click can fetch a delegate.
			_input = GetComponentInChildren<UIInput>();
		}

		public override void InitUI()
		{
			base.InitUI();
		}

		protected override EventDelegate GetEventDelegate(string buttonName, GameObject button)
		{
			if (!dialogData.eventData.ContainsKey(buttonName)) { return null; }

			EventDelegate ev = dialogData.eventData[buttonName];
			if (buttonName == BUTTON_SEND)
			{
				// The stored delegate object itself is changed, so the input reference stays on it
				// for later calls.
				ev.parameters[0].obj = _input;
			}
			return ev;
		}

		public static void Create(string toUser, EventDelegate send, EventDelegate.Callback cancel)
		{
			// A null cancel is replaced by a lambda that closes the top dialog.
			cancel = cancel != null ? cancel : () => { MonoBehaviourSingleton<DialogManager>.Instance.Complete(); };

			DialogData data = new DialogData();
			data.type = DialogType.DialogComposeMessage;
			data.textData.Add(LABEL_USER, "To: " + toUser);
			data.eventData.Add(BUTTON_SEND, send);
			data.eventData.Add(BUTTON_CANCEL, new EventDelegate(cancel));

			MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data, true);
		}
	}
}
