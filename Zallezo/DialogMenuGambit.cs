using UnityEngine;

namespace Zallezo
{
    /// <summary>
    /// The battle menu of a gambit stage: concede only. Every button closes the menu after its
    /// own action.
    /// </summary>
    public class DialogMenuGambit : DialogBase
    {
        private const string BUTTON_CONCEDE = "Concede";        // 降参

        // 生成
        static public void Create(EventDelegate.Callback concedeCB, BattleStage stage)
        {
            var data = new DialogData();
            data.type = DialogType.DialogMenuGambit;
            data.eventData.Add(BUTTON_CONCEDE, new EventDelegate(concedeCB));
            MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data);
        }
    }
}
