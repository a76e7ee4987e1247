/*
 * Shows a champion's details. Create stores the deck's champion mid as text under "championID" and
 * adds Cancel and Choose events. InitUI parses that text back to an int, looks up the ChampionInfo
 * and, if one is found, sets the name label. CreateSkill adds a skill prefab under the grid and
 * hooks its toggle, so that OnChangeToggle records the chosen card mid in selectedMid.
 */
using UnityEngine;
using Zallezo.ProtocolService;

namespace Zallezo
{
	public class DialogChampion : DialogBase
	{
		public GameObject skillPrefab;
		public UILabel championName;
		public UIGrid grid;

		private ChampionInfo cInfo;

		public int selectedMid;

		public override void InitUI()
		{
			base.InitUI();

			string cid = dialogData.textData["championID"];
			// int.Parse throws on text that is not an integer; Create writes this value from an
			// int, so the two round-trip.
			int cMid = int.Parse (cid);
			cInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.GetChampion (cMid);
			if (cInfo != null) {
				championName.text = cInfo.name;

				grid.Reposition();
			}

		}

		private SkillToggle CreateSkill(CardInfo skillcard, int level)
		{
			GameObject go = NGUITools.AddChild(grid.gameObject, skillPrefab);
			SkillToggle ret = go.GetComponent<SkillToggle>();
			// The card is stored on the toggle before any change event, because OnChangeToggle
			// reads it back from there.
			ret.skillcard = skillcard;
			var toggleTemp = go.GetComponent<UIToggle>();
			var d = new EventDelegate(OnChangeToggle);
			EventDelegate.Add(toggleTemp.onChange, d);

			return ret;
		}

		public static DialogChampion Create(DeckInfo deck, EventDelegate.Callback onChooseClick)
		{
			DialogData data = new DialogData ();
			data.type = DialogType.DialogChampion;
			data.textData.Add ("championID", deck.championMid.ToString());
			data.eventData.Add ("Cancel", null);
			data.eventData.Add ("Choose", new EventDelegate (onChooseClick));

			return MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog (data, true) as DialogChampion;
		}

		void OnChangeToggle()
		{
			// During an onChange callback, UIToggle.current is the toggle that fired, which is how
			// the handler tells which skill row changed.
			GameObject obj = UIToggle.current.gameObject;
			SkillToggle tog = obj.GetComponent<SkillToggle>();
			this.selectedMid = tog.skillcard.mid;
		}

	}
}
