/*
 * Shows a waiting dialog with one cancel button and returns the opened instance to the caller.
 * Create binds the callback to the "Cancel" button and adds the title under "button_label_Title"
 * only when a non-empty title is given. InitUI sets count back to 30 and chooses the message by
 * the current sub scene: the network notice for Duel, and the normal message in every other case.
 */
using UnityEngine;

namespace Zallezo
{
    public class DialogWaitingWithButton : DialogBase
    {
        private const string BUTTON = "Cancel";
        private const string WAIT_LABEL = "WaitLabel";
        private const string TITLE = "Title";

        private const string NORMALMESSAGE = "";
        private const string GPSMESSAGE = "Your network IP is being used to find other available players in the region.";

		public UILabel waitLabel;
		public UILabel messageLabel;

        protected string message;
        public int count;

        public override void InitUI()
        {
            base.InitUI();

            count = 30;

			if( MonoBehaviourSingleton<SubSceneManager>.Instance.currentSSType == SSType.Duel  )
			{
				messageLabel.text = GPSMESSAGE;
			}
			else if( MonoBehaviourSingleton<SubSceneManager>.Instance.currentSSType == SSType.NormalMatch  )
			{
				messageLabel.text = NORMALMESSAGE;
			}
			else
			{
				messageLabel.text = NORMALMESSAGE;
			}
        }

        void Update()
        {
        }

        static public DialogWaitingWithButton Create(EventDelegate.Callback onButtonClick, string title = "")
        {
            var data = new DialogData();

            data.type = DialogType.DialogWaitingWithButton;
            if (!string.IsNullOrEmpty(title)) {
                data.textData.Add("button_label_"+TITLE, title);
            }

            var buttonEv = new EventDelegate(onButtonClick);
            data.eventData.Add(BUTTON, buttonEv);

            // The as cast yields null when DialogManager returns a dialog that is not this type.
            return MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data) as DialogWaitingWithButton;
        }
    }
}
