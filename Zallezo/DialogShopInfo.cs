/*
 * Opens the shop info dialog through DialogManager and registers a "Close" event with no callback.
 */
using UnityEngine;

namespace Zallezo
{
    public class DialogShopInfo : DialogBase
    {
        static public void Create()
        {
            DialogData data               = new DialogData();
            data.type               = DialogType.DialogShopInfo;
            data.eventData.Add("Close", null);
            MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data);
        }
    }
}
