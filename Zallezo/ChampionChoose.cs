/*
 * One selectable champion entry in the champion list, with its championInfo set by
 * ChampionListSubScene. SetType writes a faction label, or locks the entry when no factions are
 * given. Clicking an unlocked entry opens a champion dialog for a DeckInfo carrying the champion's
 * ids. Choosing in that dialog starts a new deck in the shared DeckEditor and switches to deck
 * selection for editing.
 */
using UnityEngine;

namespace Zallezo
{
	public class ChampionChoose : MonoBehaviour
	{
		private ChampionInfo _championInfo;
		private DeckEditor _deckEditor;
		
		public UITexture texture;
		public UILabel typeLabel;
		public GameObject lockObj;
		
		DeckInfo newDeckInfo;
		
		DialogChampion dialogChampion;
		
		public ChampionInfo championInfo
		{
			get
			{
				return _championInfo;
			}
			set
			{
				_championInfo = value;
			}
		}
		
		bool _isLock;
		
		public bool isLock
		{
			get
			{
				return _isLock;
			}
			set
			{
				_isLock = value;
				lockObj.SetActive(value);
			}
		}
		
		public void Awake()
		{
			_deckEditor = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.deckEditor;
			// One DeckInfo per entry is reused; each OnClick overwrites its ids before opening the
			// dialog.
			newDeckInfo = new DeckInfo();
		}
		
		public void SetType(int[] factions)
		{
			if(factions == null)
			{
				isLock = true;
				return;
			}
			isLock = false;
			string type = string.Empty;
			// Joins faction enum names with "+" and leaves no trailing separator, so two factions
			// give "NameA+NameB". An empty array leaves the label empty but still unlocks the
			// entry.
			for (int i = 0; i < factions.Length; i++) {
				type += ((FactionType)factions[i]).ToString();
				type += i < factions.Length - 1 ? "+" : string.Empty;
			}
			typeLabel.text = type;
		}
		
		public void OnClick()
		{
			if (isLock == true) {
				return;
			}
			newDeckInfo.championMid = _championInfo.championMid;
			newDeckInfo.mid = _championInfo.mid;
			dialogChampion = DialogChampion.Create(newDeckInfo, OnClickChoose);
		}
		
		public void OnClickChoose()
		{
			_deckEditor.SetNewDeck(newDeckInfo.championMid);
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckSelectForEdit, 0.5f, false);
		}
	}
}
