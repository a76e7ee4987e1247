/*
 * Lists the user's decks as a grid of rows, one prefab per DeckInfo. Each row's ButtonAll and
 * ButtonDeck buttons are wired to the onClickDeleteDeck and onClickDeckButton events passed to
 * Create. The dialog keeps its own copy of the model's deck list, and Update rebuilds the grid
 * whenever the model's count no longer matches the copy.
 */
using Zallezo.ProtocolService;
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo
{
	public class DialogDeckList : DialogBase
	{
		public GameObject buttonDeckPrefab;
		public UIGrid uiGrid;

		private List<DeckInfo> deckInfoList;

		protected override void Awake()
		{
			base.Awake();
			// The list is copied, not shared, so that a later change to the model's list shows up
			// as a count difference in Update.
			deckInfoList = new List<DeckInfo>(MonoBehaviourSingleton<ApplicationModel>.Instance.deckInfoList);
		}

		private void Update()
		{
			// Only the counts are compared, so a change that leaves the number of decks the same
			// does not trigger a redraw.
			if (deckInfoList.Count != MonoBehaviourSingleton<ApplicationModel>.Instance.deckInfoList.Count)
			{
				deckInfoList = new List<DeckInfo>(MonoBehaviourSingleton<ApplicationModel>.Instance.deckInfoList);
				// DrawItem adds children without clearing earlier ones, so existing rows are
				// removed first.
				for (int i = uiGrid.transform.childCount - 1; i >= 0; i--) { NGUITools.Destroy(uiGrid.transform.GetChild(i).gameObject); }
				DrawItem();
			}
		}

		public override void InitUI()
		{
			base.InitUI();
			DrawItem();
		}

		private void DrawItem()
		{
			if (deckInfoList == null) { return; }

			foreach (DeckInfo info in deckInfoList)
			{
				GameObject itemObject = NGUITools.AddChild(uiGrid.gameObject, buttonDeckPrefab);
				// The scale is reset to 1 after AddChild.
				itemObject.transform.localScale = new Vector2(1.0f, 1.0f);
				// Each row object is named after its deckId.
				itemObject.transform.name = info.deckId.ToString();
				DrawnDeck script = itemObject.GetComponent<DrawnDeck>();
				script.SetDeckInfo(info);
				
				UIButton buttonDeleteDeck = itemObject.transform.FindChild("ButtonAll").GetComponent<UIButton>();
				// Every row gets the same EventDelegate instance from eventData, so nothing
				// specific to the row is bound here. The indexer throws if Create's keys are
				// missing.
				EventDelegate.Add(buttonDeleteDeck.onClick, dialogData.eventData["onClickDeleteDeck"]);
				UIButton buttonSpecifyDeck = itemObject.transform.FindChild("ButtonDeck").GetComponent<UIButton>();
				EventDelegate.Add(buttonSpecifyDeck.onClick, dialogData.eventData["onClickDeckButton"]);
			}

			// The grid is repositioned once, after all rows have been added.
			uiGrid.Reposition();
		}

		public static void Create(EventDelegate.Callback onClickDeleteDeck, EventDelegate.Callback onClickDeckButton)
		{
			DialogData data = new DialogData()
			{
				type = DialogType.DialogDeckList
			};

			data.eventData.Add("onClickDeleteDeck", new EventDelegate(onClickDeleteDeck));
			data.eventData.Add("onClickDeckButton", new EventDelegate(onClickDeckButton));
			data.eventData.Add("Close", null);

			MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data, true);
		}
	}
}
