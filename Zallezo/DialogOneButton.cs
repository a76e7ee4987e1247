namespace Zallezo
{
    /// <summary>
    /// A titled message with one OK button, which closes it.
    /// </summary>
    public class DialogOneButton : DialogBase
    {
        private const string TITLE          = "Title";              // タイトル
        private const string LABEL_MESSAGE  = "Message";            // メッセージ
        private const string BUTTON_OK      = "OK";                 // OKボタン

        // 生成
        static public void Create(string title, string message)
        {
            var data = new DialogData();
            data.type = DialogType.DialogOneButton;
            data.textData.Add(TITLE, title);
            data.textData.Add(LABEL_MESSAGE, message);
            // No event of its own: the press only completes the dialog.
            data.eventData.Add(BUTTON_OK, null);

            MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data, true);
        }
    }
}
