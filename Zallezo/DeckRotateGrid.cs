/*
 * Drives a row of flipping DeckRotateCell slots that show deck cards in 3D, paired with a
 * DeckRotateGridInfo that shows each card's details. Init lays a CardInfo list over the cells in
 * order, adds a card prefab to each filled cell and clears the rest. Every cell gets the same
 * finish callback, and rotateFinish fires once the finishes counted reach the number of cells.
 * ReloadByCard flips only the cell already holding a given mid. Touch events from each card's
 * DrawnCard are relayed through the static cardEvent.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zallezo
{
    /// <summary>
    /// デッキ画面の3Dなデッキ
    /// </summary>
    public class DeckRotateGrid : MonoBehaviour 
    {
        public List<DeckRotateCell> cells;
        public GameObject deckCardPrefab;
        public DeckRotateGridInfo gridInfo;

        /// <summary>
        /// 参照してるgridのStateが現在どちらをむいて居るか
        /// </summary>
        private DeckRotateCell.CellState _current;

        /// <summary>
        /// 現在回転中かどうか
        /// </summary>
        private bool _rotating = false;

        /// <summary>
        /// 表示中のカード
        /// </summary>
        private List<CardInfo> _cardLists = new List<CardInfo>();

        public List<CardInfo> displayingCard { get { return _cardLists; } }

        public bool IsRotating { get { return _rotating; } }

        /// <summary>
        /// カード静的Effect or Ability をタッチされた際の
        /// わんわくEffect呼び出し
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"> midが入っている </param>
        public delegate void CardEvent(object sender, DrawnCardEventArgs e);
        public static event CardEvent cardEvent;

		/// <summary>
		/// グリッドの初期化、開始時に参照しているデータを覚えておきたいもの
		/// </summary>
		/// <returns>表示するカードがあれば<c>true</c></returns>
		/// <param name="listCards">表示するカード</param>
		public bool Init(List<CardInfo> listCards, Callback callBackOnInit = null)
		{
			// どっちも空なら始まらない
			if (listCards.Count == 0 && _cardLists.Count == 0) return false;
            
			// Init returns false only when both the new list and the one shown are empty. A new
			// empty list over a filled grid still runs, so the old cards flip away. The list is
			// copied, so later changes to the caller's list do not reach displayingCard.
			_cardLists = new List<CardInfo>(listCards);
			countFinish = 0;

			DeckRotateCellInfo cellInfo = null;
			int count = 0;

			// 回転時のSE
			MonoBehaviourSingleton<SoundManager>.Instance.PlaySE( SePattern.GLA06_Deck_Rotation, SePlayType.Once);
			foreach (DeckRotateCell cell in cells)
			{
				// The callback is assigned rather than added, so each cell reports to this grid
				// exactly once per flip.
				cell.onRotateFinish = new DeckRotateCell.OnRotateFinish( OnRotateFinish );

				// GetCell returns null past the end of the info list, so extra cells get no
				// details.
				cellInfo = gridInfo.GetCell( count );

				if ( count < _cardLists.Count )
				{
					CardInfo cInfo = _cardLists[count];
					// prefab なものをデッキグリッドに新しくアドする
					GameObject go = cell.Add( deckCardPrefab );

					// デバッグのために子供にmidで命名
					go.transform.name = _cardLists[count].mid.ToString();

					CommonCard commonCard = go.GetComponent<CommonCard>();
					commonCard.Init( cInfo );
					
					// A non-champion with no copies, or any card with enableFlag 0, is drawn grey.
					// For example, an enabled creature with num 0 is grey.
					if ( cInfo.spellType != (int)Zallezo.SpellType.Champion && cInfo.num <= 0 )
					{
						commonCard.drawnCard.SwitchGrey( true );
					}
					else if ( cInfo.enableFlag == 0 )
					{
						commonCard.drawnCard.SwitchGrey( true );
					}

					if ( cellInfo != null )
					{
						// isMaxSet is true when the deck already holds two or more of this mid.
						cellInfo.UpdateInfo( cInfo, deckEditor.InDeckCardNum( cInfo.mid ) >= 2 );
					}

					EachCardInitFunc( commonCard );
				}
				else // カードが無い
				{
					// Remove on an already empty cell still reports a finish unless that cell is
					// mid-flip, so the count can reach cells.Count.
					cell.Remove();

					if ( cellInfo != null )
					{
						cellInfo.UpdateInfo();
					}
				}

				count++;
			}

			return true;
		}
		
        private DeckEditor _deckEditor;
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

		int countFinish=0;
		public delegate void RotateFinish();
		public RotateFinish rotateFinish;

		public void OnRotateFinish()
		{
			countFinish++;
			// Counts finishes from all cells; Init restarts the count, so a flip cancelled in an
			// earlier round does not carry over.
			if ( countFinish >= cells.Count )
			{
				countFinish = 0;

				// 終了通知
				if ( rotateFinish != null ) rotateFinish();
			}
		}

		/// <summary>
		/// 特定のカードを入れ替えてくれ
		/// </summary>
		public void ReloadByCard(CardInfo cardInfo, DrawnCard returnedDC = null)
		{
			// Only a cell already showing this mid is flipped. With no such cell, a returned card
			// is destroyed with a particle effect over deleteCardTime; with no returned card,
			// nothing happens.
			DeckRotateCell cell = cells.Find(( a ) => a.mid == cardInfo.mid);

			// 置き換えるカードが無かったら
			if (cell == null || cell.mid == 0)
			{
				// 置くカードが無いのなら…
				if ( returnedDC == null ) return;

				returnedDC.DestroyWithParticle( deckEditor.deleteCardTime, returnedDC.transform.parent.gameObject);
				
				return;
            }

			MonoBehaviourSingleton<SoundManager>.Instance.PlaySE( SePattern.GLA06_Deck_Rotation, SePlayType.Once);
			// Passing returnedDC makes the cell fly the new card in from the returned card's
			// position.
			GameObject go = cell.Add( deckCardPrefab, returnedDC );

			// デバッグのために子供にmidで命名
			go.transform.name = cardInfo.mid.ToString();
			
			CommonCard commonCard = go.GetComponent<CommonCard>();
			commonCard.Init( cardInfo );

			// グリッド内のカードを更新する
			gridInfo.UpdateCellByCard( cardInfo );
			
			EachCardInitFunc( commonCard );

			// Unlike Init, only num is checked here, so a champion with num 0 also turns grey and
			// enableFlag is not consulted.
			if ( cardInfo.num <= 0 )
			{
				commonCard.drawnCard.SwitchGrey( true );
			}

			// 影をかぶせる
			commonCard.drawnCard.SetCastShadow( true );
			// The cast shadow stays on for 0.5 seconds.
			LeanTween.delayedCall( 0.5f, () => 
            {
				commonCard.drawnCard.SetCastShadow( false );
			});
        }

		/// <summary>
		/// DeckGridと同じイベント付け
		/// </summary>
		private void EachCardInitFunc(CommonCard commonCard)
		{
			if ( commonCard == null )
			{
				Debug.Log( "commonCard null" );
				return;
			}
			if ( commonCard.drawnCard == null )
			{
				Debug.Log( "drawnCard null" );
				return;
			}

			// RemoveFunc is the counterpart that detaches this handler from a given DrawnCard.
			commonCard.drawnCard.drawnCardEvent += OnCardEvent;
        }

		/// <summary>
		/// スプライトを打ち抜いた箇所をタッチしてされた際のenventを投げる処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnCardEvent(object sender, DrawnCardEventArgs e)
		{
            // Cardのid（Mid）をハンドリングする処理を外部に投げる
            if (cardEvent != null) cardEvent(sender, e);
		}

		/// <summary>
		/// イベント付けを外す
		/// </summary>
		public void RemoveFunc(DrawnCard dc)
		{
			dc.drawnCardEvent -= OnCardEvent;
		}

		public delegate void Callback( Transform t );
	}
}
