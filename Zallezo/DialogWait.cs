/*
 * Opens a wait dialog through DialogManager. It stores the message as text data and wraps the
 * cancel callback, as given, in an EventDelegate; no default is supplied when the callback is
 * null.
 */
using UnityEngine;

namespace Zallezo
{
    public class DialogWait : DialogBase
    {
        private const string LABEL_MESSAGE      = "";            // メッセージ
        private const string BUTTON_CANCEL      = "";            // 左ボタン

        static public void Create(string message, EventDelegate.Callback cancel)
        {
            var data = new DialogData();
            data.type = DialogType.DialogWait;
            data.textData.Add(string.Empty, message);
            data.eventData.Add(string.Empty, new EventDelegate(cancel));
            MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data);
        }
    }
}
