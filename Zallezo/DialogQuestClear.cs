using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// Shows the cleared quests one after another; OK moves to the next one and, after the last,
	/// closes the dialog and runs the callback.
	/// </summary>
	public class DialogQuestClear : DialogBase
	{
		public UILabel questNameLabel;
		public UILabel questCommentLabel;
		public UILabel countLabel;
		public GLStandardButton okButton;

		private QuestInfo[] _questList;
		private int _index;
		private EventDelegate.Callback _onFinish;

		public static void Create(QuestInfo[] clearQuestList, EventDelegate.Callback callBack)
		{
			DialogData data = new DialogData();
			data.type = DialogType.DialogQuestClear;
			// OK steps through the list, so a press does not complete the dialog by itself.
			data.isDelWhenClick = false;

			DialogQuestClear dialog = MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data, true) as DialogQuestClear;
			dialog._questList = clearQuestList;
			dialog._onFinish = callBack;
			EventDelegate.Add(dialog.okButton.onClick, dialog.OnClickOK);
			dialog.ShowQuest(0);
		}

		private void ShowQuest(int index)
		{
			_index = index;
			QuestInfo quest = _questList[index];
			Entity_m_quest.Param detail = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetQuest(quest.questId);
			questNameLabel.text = (detail != null) ? detail.name_en : string.Empty;
			questCommentLabel.text = (detail != null) ? detail.comment_en : string.Empty;
			countLabel.text = quest.nowCount.ToString() + "/" + quest.clearCount.ToString();
		}

		public void OnClickOK()
		{
			if (_index + 1 < _questList.Length)
			{
				ShowQuest(_index + 1);
				return;
			}

			MonoBehaviourSingleton<DialogManager>.Instance.Complete(DialogType.DialogQuestClear);
			if (_onFinish != null)
			{
				_onFinish();
			}
		}
	}
}
