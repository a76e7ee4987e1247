/*
 * Holds the detail panels that sit beside the rotating deck cells, along with the fade timings
 * those panels read through parentGrid. Start links each panel to this grid and fades it out. Init
 * and UpdateCellByCard fill panels from card data and raise the limit warning when the deck holds
 * two or more copies of a mid.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zallezo
{
	public class DeckRotateGridInfo : MonoBehaviour
	{
		public float ShowHideTime = 0.3f;
		public float HideToShowDelay = 0.01f;

		public List<DeckRotateCellInfo> cellInfoes;

		/// <summary>
		/// 現在のGrid情報に関して表示しているかの有無
		/// </summary>
		private bool isShowing = false;
		
        DeckEditor _deckEditor;
        DeckEditor deckEditor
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
		CollectionCards collection
		{
			get { return deckEditor.collectionGrid; }
		}

		void Start ()
		{
			foreach ( DeckRotateCellInfo item in cellInfoes )
			{
				item.parentGrid = this;
				item.SetWidgetActive(false);
			}
		}
		
		public void Init( List<CardInfo> cardList )
		{
			int count = 0;
			foreach ( DeckRotateCellInfo cellInfo in cellInfoes )
			{
				if ( cardList.Count > count )
				{
					cellInfo.UpdateInfo( cardList[count], deckEditor.InDeckCardNum(cardList[count].mid) >= 2 );
				}
				else
				{
					cellInfo.UpdateInfo();
				}

				count++;
			}
		}

		public DeckRotateCellInfo GetCell(int index)
		{
			if ( cellInfoes.Count <= index ) return null;
			return cellInfoes[index];
		}

		public void UpdateCellByCard(CardInfo card)
		{
			// Only a panel already showing this mid is refreshed; if none matches, nothing
			// changes.
			DeckRotateCellInfo cell = cellInfoes.Find( (a) => a.mid == card.mid );

			if ( cell == null ) return;

			cell.UpdateInfo( card, deckEditor.InDeckCardNum(card.mid) >= 2 );
		}
		
		/// <summary>
		/// Run from the inspector's context menu. It overwrites existing slots with child panels in
		/// hierarchy order and never grows the list.
		/// </summary>
		[ContextMenu( "GetCellsRef" )]
		public void GetCellsRef()
		{
			int count = 0;
			var tmp = GetComponentsInChildren<DeckRotateCellInfo>();
			foreach ( DeckRotateCellInfo cell in tmp )
			{
				if ( cellInfoes.Count <= count ) break;

				cellInfoes[count] = cell;

				count++;
			}
		}
	}
}
