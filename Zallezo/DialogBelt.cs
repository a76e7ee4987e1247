/*
 * Message belt dialog with one centre button; it is opened through the static Create, and the base
 * InitUI fills it from the DialogData that Create builds.
 */
using UnityEngine;

namespace Zallezo
{		    
    public class DialogBelt : DialogBase
    {
        public UILabel messageLabel;

        public override void InitUI()
		{
            base.InitUI();
		}

		//---------------------------------------------------------------------------
		public static void Create(string message, EventDelegate.Callback callBack = null, string button_label = "", NGUIText.Alignment align = NGUIText.Alignment.Left)
		{
			DialogData data  = new DialogData();
			data.type        = DialogType.DialogBelt;
			data.textData.Add("Message", message);
						// Without a callback, the centre button simply completes the dialog. The
						// label text is overridden only when button_label is non-empty, under
						// button_label_ButtonCenter, the key the base InitUI looks up for a button
						// named ButtonCenter.
						if(callBack == null)
							callBack = () => MonoBehaviourSingleton<DialogManager>.Instance.Complete();
			data.eventData.Add("ButtonCenter",   new EventDelegate(callBack));
						if(!string.IsNullOrEmpty(button_label))
							data.textData.Add("button_label_ButtonCenter",   button_label);

			// ダイアログを立ち上げ、インスタンスを取得する
			DialogBelt dlg = MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data, true) as DialogBelt;

                        // ラベルのアライン調整
                        dlg.SetAlign(align);
		}
                //---------------------------------------------------------------------------
                public void SetAlign(NGUIText.Alignment align)
                {
                        messageLabel.alignment = align;
                }
    }
}
