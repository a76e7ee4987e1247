using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo
{
	/// <summary>
	/// adjust 3D position of game cards by descartes grid  
	/// </summary>
	public class CustomCardGrid3D : MonoBehaviour
	{
		/// <summary>
		/// Set through SelectedCard; MakeEffect compares against it to toggle a card in or out of
		/// the ready position.
		/// </summary>
		Transform _currentSelected;
		public Pivot pivot;
		public Transform startPoint;				// initial poin for movement
		Vector3 defaultHandPos;                     // use for move container game object
		bool isMulliganHands;						// flag that hands are moved to mulligan position
		bool isOnHover;
		/// <summary>
		/// Grid order of hand cards; the index in this list decides each card's cell in
		/// CalculatePos.
		/// </summary>
		List<TefudaCardBehavior> _listItem = null;
		List<Transform> _waitQueueItem = null;
		/// <summary>
		/// True while one queued card is being placed, and for 0.1 s after, so Update adds at most
		/// one card per interval.
		/// </summary>
		bool _isDrawingQueue = false;	
		/// <summary>
		/// Vertical shift applied to every row so the selected card's row sits on row 0; subtracted
		/// in GetPositionAt.
		/// </summary>
		float displaceDistance;						// distance between current y and default y axis
		public float cellWith = 1.0f;
		public float cellHeight = 1.0f;
		public Vector2 gridSize = new Vector2(6.0f, 2.0f);
		public bool isYourSize = true;
		float mulliganHandPointX;				// x position for mulligan hand movement
		public Vector3 centerPoint = new Vector3(0.2f, 0.0f, 0.0f);
		public Transform mulliganHandPoint;			// target point of mulligan hand
		public BattleStage scene;
		bool isEnabledPlay;							// flag that set playable cards

		public Transform SelectedCard
		{
			get { return _currentSelected; }
			set
			{
				if (_currentSelected == value)
					return;

				_currentSelected = value;
			}
		}

		#region MonoBehaviour functions
		void Awake ()
		{
			_listItem = new List<TefudaCardBehavior>();
			_waitQueueItem = new List<Transform>();
			// The hand's original local position, restored after the mulligan view.
			defaultHandPos = transform.localPosition;
		}
		void Start ()
		{
			SelectedCard = null;
		}

		void Update ()
		{
			// Draws the queue one card per step instead of adding every pending card in one frame.
			if (_waitQueueItem.Count > 0 && _isDrawingQueue == false)
			{
				DrawQueue();
			}
		}
		#endregion

		#region Original function(which you create or update)
		/// <summary>
		/// update grid position
		/// </summary>
		public void Reposition()
		{
			ResetPosition();
		}
		
		/// <summary>
		/// レイアウトの再計算(シャッフル用スロット再配置)
		/// </summary>
		public void ResetPosition()
		{
			// Despite the name, this keeps every card that is not InActive; only those get cells,
			// so InActive cards leave no gap.
			List<TefudaCardBehavior> inActive = _listItem.FindAll(x => !x.state.Equals(CardState.InActive));
			for (int i = 0; i < inActive.Count; i++)
			{
				inActive[i].posInGrid = CalculatePos(i);
			}
		}

		/// <summary>
		/// reset all card to hand position
		/// set InActive
		/// and set inhand
		/// </summary>
		public void ResetInActiveCard()
		{
			// Only the player's own side can return cards to hand; the other side's hand is not in
			// scene.you.hands.
			if (isYourSize == false)
				return;
			List<TefudaCardBehavior> inActive = _listItem.FindAll(x => x.state == CardState.InActive);
			for (int i = 0; i < inActive.Count; i++)
			{
				TefudaCardBehavior obj = inActive[i];
				// if card in hands
				if (scene.you.hands.Find(x=>x.dcid == obj.drawncard.dcid)!= null)
				{
					// return card
					obj.ReturnToHand(false);
				}
			}
			Reposition();
		}

		/// <summary>
		/// add transform to child
		/// send transform on wait queue 
		/// </summary>
		/// <param name="trans"></param>
		public void AddChildWaitQueue(Transform trans)
		{
			Transform result = _waitQueueItem.Find(x => x == trans);
			if (result == null)
			{
				_waitQueueItem.Add(trans);
			}
		}

		public void DrawQueue()
		{
			// If the queue is empty the flag stays true; AddChildWaitQueue alone does not clear
			// it.
			_isDrawingQueue = true;
			if (_waitQueueItem.Count <= 0)
				return ;
			Transform it = _waitQueueItem[0];
			_waitQueueItem.RemoveAt(0);
			if (it != null)
			{
				AddChild(it);
				Reposition();
			}
			// The flag clears 0.1 s later, so consecutive draws are spaced by at least that delay.
			LeanTween.delayedCall(0.1f, delegate(){
				_isDrawingQueue = false;
			});
		}

		/// <summary>
		/// add transform to last of item
		/// </summary>
		/// <param name="trans"></param>
		/// <returns></returns>
		public TefudaCardBehavior AddChild(Transform trans)
		{
			int index = _listItem.Count;
			// Appends at the end, so a newly drawn card takes the next free cell.
			return AddChidAtIndex(trans, index);
		}


		/// <summary>
		/// add transform to specific index of item
		/// </summary>
		/// <param name="trans"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		public TefudaCardBehavior AddChidAtIndex(Transform trans, int index)
		{
			trans.parent = this.transform;
			trans.localScale = Vector3.one;
			TefudaCardBehavior tb = trans.GetComponent<TefudaCardBehavior>();
			tb = tb == null ? trans.gameObject.AddComponent<TefudaCardBehavior>() : tb;
			// Cards added during the mulligan step start in the mulligan state instead of their
			// default state.
			if (scene.bui.selectTiming == SelectTimingType.Mulligan)
				tb.state = CardState.InMulliganStart;
			_listItem.Insert(index, tb);
			// Re-applies the current playable flags so a newly added card matches the rest of the
			// hand.
			if (isYourSize)
				TogglePlayableCards(isEnabledPlay);
			return tb;
		}

		/// <summary>
		/// remove TefudaCardBehavior from child
		/// </summary>
		/// <param name="item"></param>
		public void RemoveChild (TefudaCardBehavior item)
		{
			if (_listItem.Contains(item))
				_listItem.Remove(item);
			ResetPosition();
		}

		/// <summary>
		/// toggle selected card and move it to ready position
		/// </summary>    
		public void MakeEffect (Transform t)
		{
			bool mode = false;
			// Stops any looping float sound before deciding the new selection.
			MonoBehaviourSingleton<SoundManager>.Instance.SeLoopStop();
			if (SelectedCard != t)
                SelectedCard = t;
			else
                SelectedCard = null;
			foreach (var it in _listItem)
			{
				if (it.transform != SelectedCard)
				{
					it.ReturnToHand();
				}
				else
				{
					mode = true;
					// Only the selected card rises, by half a cell height; every other card is
					// sent back to the hand.
					it.MoveToReadyPosition(cellHeight / 2f);
				}
			}
			// The loop sound plays only while a card is held in the ready position.
			if (mode)
			{
				MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLB04_Gem_Float, SePlayType.Loop);
			}
			else
			{
				MonoBehaviourSingleton<SoundManager>.Instance.SeLoopStop();
			}
		}

		/// <summary>
		/// hand out hover your mouse
		/// </summary>    
		public void OutHover ()
		{
			SelectedCard = null;
			ResetPosition();
		}

		/// <summary>
		/// deselect all display card object
		/// </summary>
		public void ClearAllSelect()
		{
			foreach (Transform obj in gameObject.transform)
			{
				DrawnCard dc = obj.GetComponent<DrawnCard>();
				// Every child must carry a DrawnCard; GetComponent returns null otherwise and the
				// next line throws.
				dc.IsSelected = false;
				dc.IsCardSelected = false;
			}
		}

		/// <summary>
		/// get position at index
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public Vector3 GetPositionAt(Vector2 index)
		{
			List<TefudaCardBehavior> inActive = _listItem.FindAll(x => !x.state.Equals(CardState.InActive));
			int itemInLine = (int) gridSize.x;
			// Number of cards in this row: pending queue plus placed cards minus the earlier full
			// rows, capped at gridSize.x. With gridSize.x 6 and 8 cards, row 1 holds 2.
			int count = _waitQueueItem.Count + inActive.Count - (int)index.y * itemInLine;
			count = itemInLine > count ? count : itemInLine;
			// Centres the row: with a count of 4, x indices 0..3 map to -1.5..1.5 cells around
			// centerPoint.
			Vector3 point = centerPoint +  new Vector3((index.x - (count * 1f)/2f + 0.5f) * cellWith,  index.y * cellHeight - displaceDistance, 0);
			// A Right pivot mirrors the whole layout around x = 0.
			int pivotMode = pivot == Pivot.Left ? 1 : -1;
			return new Vector3(point.x * pivotMode, point.y, point.z);
		}

		/// <summary>
		/// calculate grid position by index
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		Vector2 CalculatePos (int index)
		{
			int itemInLine = (int)gridSize.x;
			// Row-major layout: with 6 per row, index 7 gives (1, 1).
			int uy = index / itemInLine;
			int ux = index - itemInLine * uy;
			return new Vector2(ux, uy);
		}

		/// <summary>
		/// reset all card and return to library
		/// </summary>
		public void ResetParamOnExit()
		{
			// Iterates over a copy because ReturnToLibrary removes each card from _listItem.
			List<TefudaCardBehavior> tefudaList = new List<TefudaCardBehavior>();
			tefudaList.AddRange(_listItem);
			for (int i = 0; i < tefudaList.Count; i++)
			{
				tefudaList[i].state = CardState.InDestroyed;
				// Stagger is reversed, so the last card leaves first, 0.05 s apart.
				ReturnToLibrary(tefudaList[i].drawncard, (tefudaList.Count - 1 - i) * 0.05f);
			}
			_currentSelected = null;
			_listItem.Clear();
			for (int i = 0;i< _waitQueueItem.Count; i++)
            {
				if (_waitQueueItem[i] != null)
				{
					GameObject.Destroy(_waitQueueItem[i].gameObject);
				}
            }
			_waitQueueItem.Clear();
		}

		/// <summary>
		/// update all parameter quickly
		/// </summary>
		public void UpdateAllQuickly()
		{
			int i = 0;
			foreach (TefudaCardBehavior item in _listItem)
			{
				item.state = CardState.Resume;
				item.posInGrid = CalculatePos(i);
				++i;
			}
		}

		/// <summary>
		/// return specific card to library point
		/// </summary>
		/// <param name="dc"></param>
		public void ReturnToLibrary(DrawnCard dc, float delay = 0.01f)
		{
			// A minimum delay of 0.01 s means the move always starts from a delayed call, never in
			// the same frame.
			if (delay < 0.01f)
				delay = 0.01f;
			TefudaCardBehavior tcb = dc.gameObject.GetComponent<TefudaCardBehavior>();
			if (tcb != null)
			{
				tcb.state = CardState.InDestroyed;
				_listItem.Remove(tcb);
			}
			// Cancels running tweens so an earlier hand animation cannot fight the move to the
			// library.
			LeanTween.cancel(dc.gameObject);
			LeanTween.delayedCall(delay, delegate(){
				LeanTween.move(dc.gameObject, startPoint.position, 0.5f).setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);
				// Shrinks during the last 0.15 s of the 0.5 s move; the object is destroyed at 0.7
				// s.
				LeanTween.delayedCall(0.35f, delegate(){
					if (dc.gameObject != null)
						LeanTween.scale(dc.gameObject, new Vector3(0f, 0f, 0f), 0.15f).setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);
				});
				LeanTween.delayedCall(0.7f, delegate(){
					GameObject.Destroy(dc.gameObject);
				});
			});
		}

		/// <summary>
		/// Move hands for mulligan view
		/// </summary>    
		public void ChangeHandPosition(bool isMulligan)
		{
			if (isMulligan)
			{
				LeanTween.moveLocal(this.gameObject, mulliganHandPoint.localPosition, 0.5f).setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);
				// Remembers the mulligan x so the return first drops vertically in place, then
				// slides back horizontally.
				mulliganHandPointX = mulliganHandPoint.localPosition.x;
				isMulliganHands = true;
			}
			else if(isMulliganHands)
			{
				LeanTween.moveLocal(this.gameObject, new Vector3(mulliganHandPointX, defaultHandPos.y, defaultHandPos.z), 0.5f).setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);
				LeanTween.delayedCall(0.5f, delegate(){
					LeanTween.moveLocal(this.gameObject, defaultHandPos, 0.5f).setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);
				});
				isMulliganHands = false;
			}
		}

		/// <summary>
		/// shift hand so the line of the selected card comes to the base line
		/// and hide the lines above it
		/// </summary>    
		public void DisplaceHandPosition(bool clear=false)
		{
			if (_currentSelected != null && clear == false)
			{
				TefudaCardBehavior tcb = _currentSelected.GetComponent<TefudaCardBehavior>();
				// Row 1 with a cell height of 1 shifts the hand down by 1.
				displaceDistance = cellHeight * tcb.posInGrid.y;
				ToggleVisibleByLine((int)tcb.posInGrid.y);
			}
			else
			{
				displaceDistance = 0;
				// 10 acts as "no limit": any row index up to 10 stays visible.
				ToggleVisibleByLine(10);
			}
			Reposition();
		}

		/// <summary>
		/// toggle playable cards by playable card list
		/// </summary>    
		public void TogglePlayableCards(bool isEnabled)
		{
			isEnabledPlay = isEnabled;
			foreach (DrawnCard dc in scene.you.hands)
			{
				if (isEnabled)
				{
					// A card is playable only if its dcid is in the server's playable list.
					if (scene.battleData.playableCardList.Exists(x=> x.dcid == dc.dcid))
						dc.isPlayable = true;
					else
						dc.isPlayable = false;
				}
				else
				{
					dc.isPlayable = false;
				}
			}
		}

		/// <summary>
		/// toggle card visible by line
		/// </summary>    
		public void ToggleVisibleByLine(int index)
		{
			foreach (TefudaCardBehavior item in _listItem)
			{
				// Rows above the given one are hidden; that row and lower rows stay visible.
				if (item.posInGrid.y > index)
					item.visible = false;
				else
					item.visible = true;
			}
		}

		public enum Pivot : int
		{
			Left = 0,
			Right = 1
		}
		#endregion
	}
}
