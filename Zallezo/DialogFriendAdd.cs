/*
 * Opens a friend-add dialog. Whenever the Add delegate is fetched, the dialog's UIInput is placed
 * in its first parameter so the handler can read the entered ID. A missing cancel callback
 * defaults to closing the current dialog.
 */
using UnityEngine;
using Zallezo.ProtocolService;

namespace Zallezo
{
	public class DialogFriendAdd : DialogBase
	{
		private const string BUTTON_ADD = "Add";
		private const string BUTTON_CANCEL = "Cancel";
		private UIInput _input;

		protected override void Awake()
		{
			base.Awake();
			_input = GetComponentInChildren<UIInput>();
		}

		protected override EventDelegate GetEventDelegate(string buttonName, GameObject button)
		{
			// Button names with no registered event return null.
			if (!dialogData.eventData.ContainsKey(buttonName)) { return null; }
			
			EventDelegate ev = dialogData.eventData[buttonName];
			if (buttonName == BUTTON_ADD)
			{
				// The assignment changes the EventDelegate stored in eventData, so the input
				// reference remains on that object.
				ev.parameters[0].obj = _input;
			}
			return ev;
		}

		public static void Create(EventDelegate add, EventDelegate.Callback cancel = null)
		{
			cancel = cancel != null ? cancel : () => { MonoBehaviourSingleton<DialogManager>.Instance.Complete(); };

			DialogData data = new DialogData();
			data.type = DialogType.DialogFriendAdd;
			data.eventData.Add(BUTTON_ADD, add);
			data.eventData.Add(BUTTON_CANCEL, new EventDelegate(cancel));

			MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data, true);
		}
	}
}
