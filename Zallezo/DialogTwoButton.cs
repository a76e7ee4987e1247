/*
 * Builds the data for a two-button dialog and opens it through DialogManager. Every Create
 * overload starts from MakeData, which stores the message and binds the left callback to "Cancel"
 * and the right callback to "OK". The longer overloads add custom button labels, and the last one
 * also adds a title and button colors. A null callback is replaced by one that simply completes
 * the dialog, so a button with no handler still ends it.
 */
using UnityEngine;

namespace Zallezo
{
    public class DialogTwoButton : DialogBase
    {
        private const string LABEL_MESSAGE  = "Message";            // メッセージ
        private const string BUTTON_LEFT    = "Cancel";             // 左ボタン
        private const string BUTTON_RIGHT   = "OK";                 // 右ボタン
        private const string TITLE         = "Title";

        public override void InitUI()
        {
            base.InitUI();
        }

        // 生成
        static public void Create(string message, EventDelegate.Callback rightCB, EventDelegate.Callback leftCB)
        {
            var data = MakeData(message, rightCB, leftCB);
            MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data);
        }

        // 生成
        static public void Create(string message, string rightLabel, string leftLabel, EventDelegate.Callback rightCB, EventDelegate.Callback leftCB)
        {
            var data = MakeData(message, rightCB, leftCB);
            // Label keys are "button_label_" plus the button key. The left label goes to Cancel
            // and the right label to OK, although the parameters list right before left.
            data.textData.Add("button_label_Cancel", leftLabel);
            data.textData.Add("button_label_OK", rightLabel);

            MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data);
        }

        //	生成
        static public void Create(
            string title, 
            string message,
            string rightLabel, 
            string leftLabel,
            Color rightColor,
            Color leftColor,
            EventDelegate.Callback rightCall,
            EventDelegate.Callback leftCall
        )
        {
            var data = MakeData(message, rightCall, leftCall);
            data.textData.Add( TITLE, title);
            data.textData.Add("button_label_Cancel", leftLabel);
            data.textData.Add("button_label_OK", rightLabel);

            // Colors use the same pairing: the left color goes to Cancel and the right color to
            // OK.
            data.colorData.Add( "button_color_Cancel", leftColor);
            data.colorData.Add( "button_color_OK", rightColor);
            MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data);
        }
        //	 共通部分
        protected static DialogData MakeData(string message, EventDelegate.Callback rightCB, EventDelegate.Callback leftCB)
        {
            // When the caller passes null, the default callback only calls
            // DialogManager.Complete().
            rightCB = rightCB == null ? () => MonoBehaviourSingleton<DialogManager>.Instance.Complete() : rightCB;
            leftCB  = leftCB == null ? () => MonoBehaviourSingleton<DialogManager>.Instance.Complete() : leftCB;

            var data = new DialogData();

            data.type       = DialogType.DialogTwoButton;
            data.textData.Add(LABEL_MESSAGE, message);
            data.eventData.Add(BUTTON_LEFT, new EventDelegate(leftCB));
            data.eventData.Add(BUTTON_RIGHT, new EventDelegate(rightCB));

            return data;
        }
    }
}
