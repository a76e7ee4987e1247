/*
 * Shows an opponent's user ID and name with Accept and Cancel buttons. Create opens the dialog and
 * passes the values and callbacks to SetData, and each click handler calls its callback if one was
 * given.
 */
using UnityEngine;
using System;

namespace Zallezo
{
	public class DialogFoundEnermy : DialogBase
	{
		private const string LABEL_USERID = "UserIDLabel";
		private const string LABEL_NAME = "NameLabel";

		public GLStandardButton acceptButton;
		public GLStandardButton cancelButton;
		public UILabel userIdLabel;
		public UILabel userNameLabel;

		private Action onAccept;
		private Action onCancel;

		public static DialogFoundEnermy Create(string userID, string name, Action accept, Action cancel)
		{
			DialogData data = new DialogData()
			{
				type = DialogType.DialogFoundEnermy
			};
			DialogFoundEnermy dialog = MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data, true) as DialogFoundEnermy;
			dialog.SetData(userID, name, accept, cancel);
			return dialog;
		}
		
		/// <summary>
		/// Empty because the labels are filled by SetData after the dialog opens.
		/// </summary>
		public override void InitUI() {}
		
		public void SetData(string userID, string name, Action accept, Action cancel)
		{
			userIdLabel.text = userID;
			userNameLabel.text = name;

			onAccept = accept;
			onCancel = cancel;
		}

		public void OnClickAccept()
		{
			// Accept is disabled before the callback runs, so a second click cannot call onAccept
			// again.
			acceptButton.isEnabled = false;

			if (onAccept != null) { onAccept(); }
		}

		public void OnClickCancel()
		{
			if (onCancel != null) { onCancel(); }
		}
	}
}
