/*
 * Lists the BattleStage's history entries in a UITextList, one numbered line per entry giving the
 * side, type, source and any targets. Awake finds the BattleStage object by name; if there is
 * none, InitUI adds no lines.
 */
using UnityEngine;
using System.Collections.Generic;

using Zallezo;

public class DialogHistory : Zallezo.DialogBase
{
	private UITextList _uiTextList;
	private BattleStage _scene;

	protected override void Awake()
	{
		base.Awake();
		
		_uiTextList = GetComponentInChildren<UITextList>();

		var battleStage = GameObject.Find("BattleStage");
		if (battleStage != null)
		{
			_scene = battleStage.GetComponent<BattleStage>();
		}
	}

	public override void InitUI()
	{
		base.InitUI();

		if (_scene != null)
		{
			List<HistoryBase> history = _scene.history;

			int count = 0;
			foreach (HistoryBase h in history)
			{
				count++;
				HistoryType type = (HistoryType)h.type;
				// For SPELL_SORCERY only the source's pid is taken from dcid; target pids always
				// use mid.
				bool isSorcery = (type == HistoryType.SPELL_SORCERY);
				string msg = string.Format("{0}. Side: {1}, Type: {2}, source: {3}", count, h.source.side, type.ToString(), GetHistoryInfo(h.source, isSorcery));

				List<PermanentHistory> targets = h.targets;

				// The ", targets: " prefix is added only when there are targets, and targets are
				// appended with no separator, e.g. "[pid: 3,Mid: 7][pid: 4,Mid: 9]".
				if (targets.Count > 0)
					msg += ", targets: ";

				foreach(PermanentHistory ph in targets)
					msg += GetHistoryInfo(ph, false);

				_uiTextList.Add(msg);
			}
		}
	}

	private string GetHistoryInfo(PermanentHistory ph, bool isSocery)
	{
		// Soecery Card return dcid only
		int pid = isSocery? ph.dcid : ph.mid;
		// Mid is printed in either case, so lines for non-sorcery entries show the same mid twice.
		string str = string.Format("[pid: {0},Mid: {1}]", pid, ph.mid);

		return str;
	}

	public static void Create()
	{
		DialogData data = new DialogData() { type = DialogType.DialogHistory };
		data.eventData.Add("DoneBtn", null);
		MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data, true);
	}
}
