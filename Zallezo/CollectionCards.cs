/*
 * Pages a filtered card list into a rotating grid, eight cards per page by default. The card list
 * lives on the deck editor through _cards. The search conditions come from the editor's
 * searchCondition dictionary. Setting currentPage runs FilterCard, which takes the result of
 * GetListCardFilter, cuts one page from it and passes that page to gridPage.Init. In the
 * CardCollection sub-scene, paging past either end moves to the neighbouring faction instead.
 * MakeCollection only resets state; a later Show, FilterFaction or page change draws the grid.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zallezo
{
	public class CollectionCards : MonoBehaviour
	{
		/// <summary>
		/// Grid that shows the current page; while it reports IsRotating, page changes are ignored.
		/// </summary>
		public DeckRotateGrid gridPage;
		/// <summary>
		/// Page size; it must be positive because FilterCard divides the card count by it.
		/// </summary>
		public int cardPerPage = 8;
		private string _filterName = string.Empty;
		/// <summary>
		/// Optional predicate ANDed into GetListCardFilter; null adds no restriction.
		/// </summary>
		public CollectionCards.ExtraFilter extraFilter;

		/// <summary>
		/// Reads and writes the deck editor's own list, so assigning here replaces the list the
		/// editor holds.
		/// </summary>
		protected List<CardInfo> _cards
		{
			get
			{
				return deckEditor.cards;
			}
			set
			{
				deckEditor.cards = value;
			}
		}

		private int _filterMana;
		/// <summary>
		/// Codes from _championFiction that have at least one card passing the name and mana
		/// checks, sorted ascending; rebuilt by CreateFictionList.
		/// </summary>
		private List<int> _factionList;
		private FactionType _filterFaction;
		/// <summary>
		/// Faction codes under consideration; MakeCollection defaults them to 1 through 5, the same
		/// numbers as the CODE_ constants in ConstantValue.
		/// </summary>
		private List<int> _championFiction;

		private int _currentPage;
		private bool _readyForUse;

		private DeckEditor _deckEditor;

		public event CollectionCards.FinishCardRotate finishCardRotate;

		/// <summary>
		/// The setter stores the page and redraws through FilterCard, with no clamping here;
		/// FilterCard decides what an out-of-range page means.
		/// </summary>
		public int currentPage
		{
			get
			{
				return _currentPage;
			}
			set
			{
				if (gridPage.IsRotating)
				{
					return;
				}
				_currentPage = value;
				FilterCard();
			}
		}

		/// <summary>
		/// Fetched lazily from the SubSceneManager singleton on first use and cached, so that
		/// singleton must be ready by then.
		/// </summary>
		private DeckEditor deckEditor
		{
			get
			{
				if (_deckEditor == null)
				{
					_deckEditor = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.deckEditor;
				}
				return _deckEditor;
			}
		}

		/// <summary>
		/// The lists are created here, which is why Clear checks them for null.
		/// </summary>
		private void Awake()
		{
			_factionList = new List<int>();
			_championFiction = new List<int>();
			_readyForUse = true;
		}

		/// <summary>
		/// Routes the grid's rotation-finished callback into finishCardRotate.
		/// </summary>
		private void Start()
		{
			gridPage.rotateFinish = new DeckRotateGrid.RotateFinish(OnRotateFinish);
		}

		private void Update()
		{
		}

		private void OnEnable()
		{
			DeckFloorCover.onClose += OnFloorCoverClose;
		}

		private void OnDisable()
		{
			DeckFloorCover.onClose -= OnFloorCoverClose;
		}

		/// <summary>
		/// Runs as a coroutine, so none of it happens until it is started and iterated. It sets
		/// _currentPage through the field, so no redraw happens here.
		/// </summary>
		public IEnumerator MakeCollection(List<CardInfo> cards, string name = "", List<int> champion = null)
		{            
			// When not ready, it waits a single frame and then continues anyway.
			if (!_readyForUse)
			{
				yield return null;
			}
			Clear();
			// Copies the incoming list, so later changes to the caller's list don't reach the
			// editor.
			_cards = new List<CardInfo>(cards);
			_currentPage = 0;
			_filterFaction = FactionType.None;
			deckEditor.factionCase.DisableAllFactionLight();
			_filterMana = -1;
			_filterName = name;
			// A non-null champion list is kept by reference, so a later Clear or UpdateChampion
			// empties the caller's list too.
			_championFiction = ((champion != null) ? champion : new List<int>
			{
				1,
				2,
				3,
				4,
				5
			});
		}

		public void OnMoveLeft()
		{
			currentPage--;
		}

		/// <summary>
		/// Rebuilds the available-faction list from the current cards and search conditions; the
		/// page is not redrawn.
		/// </summary>
		public void ResetListCards(List<CardInfo> cards)
		{
			CreateFictionList();
		}

		public void OnMoveRight()
		{
			currentPage++;
		}

		/// <summary>
		/// Records the mana value and rebuilds the faction list without redrawing.
		/// </summary>
		public void OnChangeMana(int mana)
		{
			_filterMana = mana;
			CreateFictionList();
		}

		/// <summary>
		/// Clear runs first, which empties the old list object, possibly one a caller passed to
		/// MakeCollection. The faction set is then replaced by a copy of the array, and the current
		/// page is redrawn.
		/// </summary>
		public void UpdateChampion(int[] newChampion)
		{
			_championFiction.Clear();
			_championFiction = new List<int>(newChampion);
			CreateFictionList();
			FilterCard();
		}
		

		/// <summary>
		/// Stores the text and rebuilds the faction list without redrawing.
		/// </summary>
		public void Search(string input)
		{
			_filterName = input;
			CreateFictionList();
		}

		public void Clear()
		{
			if (_factionList != null)
			{
				_factionList.Clear();
			}
			if (_championFiction != null)
			{
				_championFiction.Clear();
			}
		}

		/// <summary>
		/// A card stays only if every check passes. CheckFaction rejects everything while the
		/// faction is None, so no faction means an empty list.
		/// </summary>
		public virtual List<CardInfo> GetListCardFilter()
		{
            List<CardInfo> list = _cards.FindAll((CardInfo a) => CheckCardType(a.spellType) && CheckMatchName(a.name) && CheckFaction(a.faction) && CheckMatchManaCost(a.manaCost) 
		                                         && CheckMatchAtk(a.power, a.spellType) && CheckMatchDef(a.health, a.spellType) && CheckExtraFilter(a));

			// Outside CardCollection, each match's mid goes to the editor's
			// GetPerfectCardInfoForEdit. In CardCollection, an editor holding zero cards is seeded
			// with the matches instead.
			if (list.Count != 0 && MonoBehaviourSingleton<SubSceneManager>.Instance.currentSSType != SSType.CardCollection)
			{
				foreach (CardInfo current in list)
				{
					deckEditor.GetPerfectCardInfoForEdit(current.mid);
				}
			}
			else if (deckEditor.GetCardNum() == 0 && list.Count != 0)
			{
				deckEditor.ResetUseCardList(list);
			}
			// This filtering runs after ResetUseCardList, so the editor also receives cards whose
			// enableFlag is 0.
			if (list.Count != 0 && MonoBehaviourSingleton<SubSceneManager>.Instance.currentSSType == SSType.CardCollection)
			{
				list = list.FindAll((CardInfo a) => a.enableFlag != 0);
			}
			if (MonoBehaviourSingleton<SubSceneManager>.Instance.currentSSType == SSType.DeckChooseAspiroi)
			{
				deckEditor.AspiroiCardInformation = list;
			}
			return list;
		}

		/// <summary>
		/// Empty hook for subclasses; it does nothing here.
		/// </summary>
		public virtual void OnChangePremium(int premium)
		{
		}

		public virtual void OnChangeBasic(int basic)
		{
		}

		/// <summary>
		/// Keeps a faction if any card of it passes the name and mana checks. Type, attack, defence
		/// and the extra filter are not consulted here.
		/// </summary>
		private void CreateFictionList()
		{
			_factionList.Clear();
			foreach (int current in _championFiction)
			{
				int faction = current;
				if (_cards.Exists((CardInfo a) => a.faction == faction && CheckMatchName(a.name) && CheckMatchManaCost(a.manaCost)))
				{
					_factionList.Add(faction);
				}
			}
			_factionList.Sort();
		}

		/// <summary>
		/// Only the first "SearchText" entry counts. A missing key, an empty list or empty text
		/// lets every name through. Otherwise Regex.Escape turns the text into a literal, so "fire"
		/// matches "Firebird" regardless of case and "+" is matched literally.
		/// </summary>
		protected bool CheckMatchName(string name)
		{
			List<object> searchTexts = null;
			if (!deckEditor.searchCondition.TryGetValue("SearchText", out searchTexts))
			{
				return true;
			}
			if (searchTexts.Count <= 0)
			{
				return true;
			}
			string input = (string)searchTexts[0];
			if (string.IsNullOrEmpty(input))
			{
				return true;
			}
			if (!string.IsNullOrEmpty(input) && global::System.Text.RegularExpressions.Regex.Match(name, global::System.Text.RegularExpressions.Regex.Escape(input), global::System.Text.RegularExpressions.RegexOptions.IgnoreCase).Success)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only type-1 cards are checked. A missing Atk key passes them all, but a present list,
		/// even an empty one, requires the power to be listed. Find returns the boxed match, so a
		/// power of 0 still gives a non-null result.
		/// </summary>
		protected bool CheckMatchAtk(int power, int cardType)
		{
			if (cardType != 1)
			{
				return true;
			}
			List<object> atkList = null;
			if (!deckEditor.searchCondition.TryGetValue(typeof(Zallezo.Atk).ToString(), out atkList))
			{
				return true;
			}
			if (atkList == null)
			{
				return false;
			}
			bool result = false;
			if (atkList.Find((object x) => (int)x == power) != null)
			{
				result = true;
			}
			else
			{
				return false;
			}
			return result;
		}

		/// <summary>
		/// Same rules as CheckMatchAtk, applied to health with the Def key.
		/// </summary>
		protected bool CheckMatchDef(int health, int cardType)
		{
			if (cardType != 1)
			{
				return true;
			}
			List<object> defList = null;
			if (!deckEditor.searchCondition.TryGetValue(typeof(Zallezo.Def).ToString(), out defList))
			{
				return true;
			}
			if (defList == null)
			{
				return false;
			}
			bool result = false;
			if (defList.Find((object x) => (int)x == health) != null)
			{
				result = true;
			}
			else
			{
				return false;
			}
			return result;
		}

		private bool CheckExtraFilter(CardInfo card)
		{
			if (extraFilter != null)
			{
				return extraFilter(card);
			}
			return true;
		}

		/// <summary>
		/// Unlike the attack check, an empty type list here lets every type through.
		/// </summary>
		protected bool CheckCardType(int cardType)
		{
			List<object> typeList = null;
			if (!deckEditor.searchCondition.TryGetValue(typeof(Zallezo.CardType).ToString(), out typeList))
			{
				return true;
			}
			if (typeList.Count <= 0)
			{
				return true;
			}
			if (typeList.Find((object x) => (int)x == cardType) != null)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Example: with _filterFaction None this is false for every card, so the page is empty
		/// until FilterFaction sets a faction.
		/// </summary>
		protected bool CheckFaction(int faction)
		{
			return _filterFaction != FactionType.None && faction == (int)_filterFaction;
		}

		/// <summary>
		/// Negative costs always pass. With a Mana key present, the cost must appear in its list.
		/// </summary>
		protected bool CheckMatchManaCost(int cost)
		{
			if (cost < 0)
			{
				return true;
			}
			List<object> manaList = null;
			if (!deckEditor.searchCondition.TryGetValue(typeof(Zallezo.Mana).ToString(), out manaList))
			{
				return true;
			}
			if (manaList.Find((object x) => (int)x == cost) != null)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// plateList is indexed from zero for faction code 1, so faction 3 lights plateList[2]. The
		/// old _filterFaction is written to currentFaction before the caller updates it.
		/// </summary>
		private void FactionSwitch(FactionType nextFactionType)
		{
			deckEditor.currentFaction = _filterFaction;
			deckEditor.factionCase.DisableAllFactionLight();
			FactionPlate plate = deckEditor.factionCase.plateList[(int)nextFactionType - 1];
			plate.GetComponent<FactionPlate>().SwitchLight(true);
		}

		/// <summary>
		/// Returns None when the int is not a defined FactionType member, and callers read that as
		/// "no neighbouring faction".
		/// </summary>
		private FactionType GetNextFactionType(int nextFaction)
		{
			if (!global::System.Enum.IsDefined(typeof(FactionType), nextFaction))
			{
				return FactionType.None;
			}
			FactionType result = FactionType.None;
			FactionType[] values = (FactionType[])System.Enum.GetValues(typeof(FactionType));
			for (int i = 0; i < values.Length; i++)
			{
				FactionType type = values[i];
				if ((int)type == nextFaction)
				{
					result = type;
				}
			}
			return result;
		}

		private void FilterCard()
		{
			List<CardInfo> list = GetListCardFilter();
			if (MonoBehaviourSingleton<SubSceneManager>.Instance.currentSSType == SSType.CardCollection)
			{
				int lastPageOffset = 0;
				// lastPageOffset is the last valid page index offset: 16 cards at 8 per page gives last page
				// 16/8-1 = 1, while 17 cards gives 17/8 = 2.
				if (list.Count != 0 && list.Count % cardPerPage == 0)
				{
					lastPageOffset = -1;
				}
				// Paging left of page 0 moves to the previous faction's last page. _filterFaction
				// is set before the list is refiltered so the count reflects the new faction. For
				// example, 17 cards give page 2 and 16 give page 1.
				if (currentPage < 0)
				{
					FactionType previousFactionType = GetNextFactionType((int)_filterFaction - 1);
					if (previousFactionType == FactionType.None)
					{
						// With no neighbour it returns without drawing, so the grid keeps its
						// earlier page.
						return;
					}
					FactionSwitch(previousFactionType);
					_filterFaction = previousFactionType;
					deckEditor.currentFaction = previousFactionType;
					int previousLastPageOffset = 0;
					if (GetListCardFilter().Count % cardPerPage == 0)
					{
						previousLastPageOffset = -1;
					}
					deckEditor.collectionGrid.FilterFaction(previousFactionType, false, GetListCardFilter().Count / cardPerPage + previousLastPageOffset);
					return;
				}
				else if (currentPage > list.Count / cardPerPage + lastPageOffset)
				{
					FactionType nextFactionType = GetNextFactionType((int)_filterFaction + 1);
					if (nextFactionType == FactionType.None)
					{
						return;
					}
					FactionSwitch(nextFactionType);
					deckEditor.collectionGrid.FilterFaction(nextFactionType, false, 0);
					return;
				}
			}
			UpdateLeftRightBtn(list.Count);
			// Example with 20 cards: page 1 gets 8 cards, page 2 gets 20 - 16 = 4 from index 16,
			// and page 3 gives -4, clamped to an empty page.
			int pageCardCount = (list.Count > cardPerPage * (currentPage + 1)) ? cardPerPage : (list.Count - cardPerPage * currentPage);
			if (pageCardCount < 0)
			{
				pageCardCount = 0;
			}
			list = (pageCardCount > 0) ? list.GetRange(currentPage * cardPerPage, pageCardCount) : new List<CardInfo>();
			gridPage.Init(list, null);
		}

		/// <summary>
		/// The page goes through the setter, so while the grid rotates the faction changes but
		/// nothing is redrawn.
		/// </summary>
		public void FilterFaction(FactionType type, bool isForce = false, int pageNum = 0)
		{
			_filterFaction = type;
			deckEditor.currentFaction = _filterFaction;
			currentPage = pageNum;
			deckEditor.ChangeBoardColorByFaction((int)type);
		}

		/// <summary>
		/// Resetting to page 0 through the setter redraws with the new filter; RemoveExtraFilter
		/// does not redraw.
		/// </summary>
		public void AddExtraFilter(CollectionCards.ExtraFilter filter)
		{
			extraFilter = filter;
			currentPage = 0;
		}

		public void RemoveExtraFilter()
		{
			extraFilter = null;
		}

		/// <summary>
		/// Both buttons are hidden first. Right shows if cards remain past this page, or in
		/// CardCollection if the next faction is active; left works the same way. For example, 8
		/// cards on page 0 show right only through the faction rule.
		/// </summary>
		private void UpdateLeftRightBtn(int numCards)
		{
			if (deckEditor.rightButton == null || deckEditor.leftButton == null || deckEditor.rightButton.gameObject == null || deckEditor.leftButton.gameObject == null)
			{
				return;
			}
			deckEditor.leftButton.gameObject.SetActive(false);
			deckEditor.rightButton.gameObject.SetActive(false);
			if (numCards > (currentPage + 1) * cardPerPage)
			{
				deckEditor.rightButton.gameObject.SetActive(true);
			}
			else if (MonoBehaviourSingleton<SubSceneManager>.Instance.currentSSType == SSType.CardCollection && deckEditor.factionCase.SearchActiveFactionType((int)GetNextFactionType((int)_filterFaction + 1)))
			{
				deckEditor.rightButton.gameObject.SetActive(true);
			}
			if (currentPage > 0)
			{
				deckEditor.leftButton.gameObject.SetActive(true);
			}
			else if (MonoBehaviourSingleton<SubSceneManager>.Instance.currentSSType == SSType.CardCollection && deckEditor.factionCase.SearchActiveFactionType((int)GetNextFactionType((int)_filterFaction - 1)))
			{
				deckEditor.leftButton.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Empties the editor's shared list in place, then the page reset redraws an empty grid
		/// unless a rotation is in progress.
		/// </summary>
		public void ResetParamOnExit()
		{
			_cards.Clear();
			currentPage = 0;
		}

		public void Show(bool isShow)
		{
			if (isShow)
			{
				FilterCard();
			}
			else
			{
				// Hiding passes an empty list rather than destroying the grid.
				gridPage.Init(new List<CardInfo>(), null);
			}
		}

		public void OnFloorCoverOpen()
		{
			FilterCard();
		}

		public void OnFloorCoverClose()
		{
		}

		/// <summary>
		/// The null check skips the call when no subscribers are attached.
		/// </summary>
		public void OnRotateFinish()
		{
			if (finishCardRotate != null)
			{
				finishCardRotate();
			}
		}

		public List<CardInfo> GetDisplayingCards()
		{
			return gridPage.displayingCard;
		}

		/// <summary>
		/// Returning true keeps the card.
		/// </summary>
		public delegate bool ExtraFilter(CardInfo card);

		public delegate void FinishCardRotate();
	}
}
