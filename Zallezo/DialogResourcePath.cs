namespace Zallezo
{
    /// <summary>
    /// Dialog resource path.
    /// </summary>
    public class DialogResourcePath
    {
        /// <summary>
        /// Resources paths, relative to a Resources folder and without a file extension.
        /// </summary>
        public const string DIALOG_ONE_BUTTON = "Prefab/Dialog/DialogBelt"; 		        // OKボタン
        public const string DIALOG_TWO_BUTTON = "Prefab/Dialog/DialogTwoButton"; 	        // OK/NGボタン
        public const string DIALOG_MESSAGE = "Prefab/Dialog/DialogMessage";                 // メッセージ
    }
}
