/*
 * Builds a grid of selectable deck items and turns the clicked deck into the pending battle setup.
 * Start adds one custom item per entry in ApplicationModel's deck list, or two basic decks when
 * that list is empty, then lays out the grid. Awake must cache the UIGrid first, because every
 * item is parented to it. A click clears every item's selected flag, marks the clicked one, and
 * copies its id, custom flag and champion into the shared BattleInfo and TempData.
 */
using UnityEngine;
using System.Collections.Generic;
using Zallezo.data;

namespace Zallezo
{
	public class DeckList : MonoBehaviour {
		public GameObject prefab;
		public GameObject prefabBasic;
		private UIScrollView scrollview;

		private UIGrid _grid;
		private DrawnDeck _selectedDeck;
		private List<DrawnDeck> _listDeck;
		private bool _isShow;
		private bool _firstFlag = true;

		private List<DeckInfo> _deckInfoList;

		public float prefabRate = 1.0f;
		
		private void Awake()
		{
			_grid = GetComponent<UIGrid>();
			_listDeck = new List<DrawnDeck>();
			scrollview = gameObject.GetComponent<UIScrollView>();
		}
		
		private void Start () {
			_deckInfoList = MonoBehaviourSingleton<ApplicationModel>.Instance.deckInfoList;
			InitDeckInfoList();
			InitDeckDefault();
			_grid.Reposition(); 
		}

		public void InitDeckInfoList()
		{
			if(_deckInfoList == null)
				return;

			foreach(DeckInfo deckInfo in _deckInfoList)
			{
				// Each custom item is named CustomDeck plus its deckId, for example CustomDeck3,
				// while every basic item below is named BasicDeck.
				DrawnDeck ddeck = CreateDeckInfoList("CustomDeck" + deckInfo.deckId.ToString(), prefab);
				ddeck.SetDeckInfo(deckInfo,true);
				ddeck.isCustom = true;
				SetSelectedDeck(ddeck);
				_listDeck.Add(ddeck);
			}
		}

		public void InitDeckDefault()
		{
			// Basic decks are added only when the shared list is empty; the loop asks
			// LocalMasterManager for basic deck ids 1 and 2.
			if(MonoBehaviourSingleton<ApplicationModel>.Instance.deckInfoList.Count == 0)
			{				
				for(int i=0; i<2; i++){
					DeckInfo deckInfo = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetBasicDeckInfo(i+1);
					DrawnDeck ddeck = CreateDeckInfoList("BasicDeck", prefabBasic);
					ddeck.SetDeckInfo(deckInfo,true);
					SetSelectedDeck(ddeck);
					_listDeck.Add(ddeck);
				}
			}
		}
		
		public DrawnDeck CreateDeckInfoList(string name, GameObject pref)
		{
			GameObject deck = NGUITools.AddChild(_grid.gameObject, pref);
			// The x and y scale become prefabRate, and z becomes 0 through the Vector2-to-Vector3
			// conversion.
			deck.transform.localScale = new Vector2(1,1) * prefabRate;
			deck.transform.name = name;
			DrawnDeck ddeck = deck.GetComponent<DrawnDeck>();
			return ddeck;
		}
		
		public void SetSelectedDeck(DrawnDeck ddeck)
		{
		}
		
		public void SetBattleInfo()
		{
			BattleInfo battleInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo;
			battleInfo.isDummy = false;
			battleInfo.deckNo = _selectedDeck.deckId;
			battleInfo.isCustom = _selectedDeck.isCustom;
			battleInfo.isReplay = false;
			battleInfo.replayData = null;
			TempData.currentChampionMid = _selectedDeck.champion.championMid;
			TempData.currentChampionLevel = 0;
		}
		
		public void OnClickDeck()
		{
			foreach(DrawnDeck ddeck in _listDeck)
			{
				ddeck.selected = false;
			}

			// UIEventTrigger.current is the trigger now firing, so this must be called from a
			// trigger on a deck object that carries a DrawnDeck.
			GameObject obj = UIEventTrigger.current.gameObject;
			_selectedDeck = obj.GetComponent<DrawnDeck>();
			_selectedDeck.selected = true;
			
			SetBattleInfo();
		}
	}
}
