using UnityEngine;

namespace Zallezo
{
    /// <summary>
    /// The battle menu opened from the home button: concede, and the debug commands auto battle
    /// and resume test. Every button closes the menu after its own action.
    /// </summary>
    public class DialogMenuBattle : DialogBase
    {
        private const string BUTTON_CONCEDE     = "Concede";        // 降参
        private const string BUTTON_AUTO_BATTLE = "AutoBattle";     // オートバトル(デバッグ)
        private const string BUTTON_RESUME_TEST = "ResumeTest";     // 再開テスト(デバッグ)

        /// <summary>
        /// The debug buttons are hidden when no command was given for them.
        /// </summary>
        public override void InitUI()
        {
            base.InitUI();
            foreach (UIButton button in GetComponentsInChildren<UIButton>())
            {
                string name = button.gameObject.name;
                if ((name == BUTTON_AUTO_BATTLE || name == BUTTON_RESUME_TEST) && !dialogData.eventData.ContainsKey(name))
                {
                    button.gameObject.SetActive(false);
                }
            }
        }

        // 生成
        static public void Create(EventDelegate.Callback concedeCB, EventDelegate.Callback autoBattleCB, EventDelegate.Callback resumeTestCB, BattleStage stage)
        {
            var data = new DialogData();
            data.type = DialogType.DialogMenuBattle;
            data.eventData.Add(BUTTON_CONCEDE, new EventDelegate(concedeCB));
            // The debug commands are offered only to a player of the battle, outside release
            // builds.
            if (SystemSetting.publishType != PublishType.Release && !stage.binfo.isReplay && !stage.binfo.isSpectator)
            {
                data.eventData.Add(BUTTON_AUTO_BATTLE, new EventDelegate(autoBattleCB));
                data.eventData.Add(BUTTON_RESUME_TEST, new EventDelegate(resumeTestCB));
            }
            MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data);
        }
    }
}
