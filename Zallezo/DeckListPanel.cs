/*
 * Builds a scrollable row of deck entries from a deck list, picks one as selected, and reports the
 * user's choice through act_onSelectDeck. CreateList clears old entries and spawns one per deck
 * under the grid. It then chooses the selection from the sub-scene and the saved last-used or
 * last-edited deck id, and realigns the grid after a short wait. StartAnimation staggers each
 * entry's animation and, in the deck editor tutorial, can point an arrow at one deck. A press
 * marks a deck selected, and a click fires the callback only if the pointer stayed within 100
 * pixels horizontally of the press.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Zallezo
{
	public class DeckListPanel : MonoBehaviour
	{
		public UIGrid				grid;
		public UIScrollView			scrollView;
		
		public GameObject			deckPrefab;
		
		/// <summary>
		/// Overwritten by every CreateList call, so a value set in the inspector does not last.
		/// </summary>
		public bool					preSelectFirst;
		public System.Action<DrawnDeck>		act_onSelectDeck;

		/// <summary>
		/// Created on the first CreateList call; StartAnimation returns early while it is null.
		/// </summary>
		private List<DrawnDeck>		_listDeck; 
		public DrawnDeck			selectedDeck { get; set; }
		
		private UnityEngine.Color selectColor = new UnityEngine.Color(0.8117647f, 0.70980394f, 0.35686275f);

		public UISprite MoveAnimationObject;
		/// <summary>
		/// Pointer position saved at press time, which OnClickDeck uses to tell a tap from a drag.
		/// </summary>
		private UnityEngine.Vector3 pressField = new Vector3();
		public AnimationCurve curve;

		private DeckEditor deckEditor;
		
		/// <summary>
		/// リストを作る
		/// </summary>
		public void InitListByApplicationModel()
		{
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.deckInfoList.Count == 0) return;
			
			CreateList(MonoBehaviourSingleton<ApplicationModel>.Instance.deckInfoList);
		}
		
		public void CreateList(List<DeckInfo> decks, bool isCustom = true)
		{
			// Selects the first deck automatically only when no last-used deck is saved and the
			// scene is not deck editing.
			if (!PlayerPrefs.HasKey(PPKey.LastUseDeck) && MonoBehaviourSingleton<SubSceneManager>.Instance.currentSSType != SSType.DeckSelectForEdit) {
				preSelectFirst = true;
			} else {
				preSelectFirst = false;
			}
			
			if (_listDeck == null) _listDeck = new List<DrawnDeck>();
			ResetList();
			
			for (int i=0; i<decks.Count; ++i)
			{
				DeckInfo info = decks[i];
				
				DrawnDeck deck = CreateDeck(info, isCustom);
				_listDeck.Add(deck);
			}
			
			if (preSelectFirst && _listDeck.Count > 0) {
				selectedDeck = _listDeck[0];
				selectedDeck.selected = true;
			} else if(!preSelectFirst && MonoBehaviourSingleton<SubSceneManager>.Instance.currentSSType != SSType.DeckSelectForEdit) {
				int deckNum = PlayerPrefs.GetInt(PPKey.LastUseDeck);
				DrawnDeck temp = _listDeck.Find(delegate(DrawnDeck a){
					return a.deckId == deckNum;
				});
				selectedDeck = temp;
				if (temp == null && _listDeck.Count > 0) {
					selectedDeck = _listDeck[0];
				}
				if (selectedDeck != null) {
					selectedDeck.selected = true;
				}
			} else if (!preSelectFirst && MonoBehaviourSingleton<SubSceneManager>.Instance.currentSSType == SSType.DeckSelectForEdit) {
				// deckEditor is only assigned here, so StartAnimation's tutorial part returns
				// early unless this branch has run.
				deckEditor = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.deckEditor;
				if (deckEditor != null && deckEditor.lastEditDeckid != 0)
				{
					DrawnDeck temp = _listDeck.Find(delegate(DrawnDeck a){
						return a.deckId == deckEditor.lastEditDeckid;
					});
					selectedDeck = temp;
					if (temp == null && _listDeck.Count > 0) {
						selectedDeck = _listDeck[0];
					}
					if (selectedDeck != null)
					{
						selectedDeck.selected = true;
						selectedDeck.wgt.deckNameLabel.color = selectColor;
					}
				}
			}
			
			// Layout waits briefly so the new children exist before the grid repositions.
			StartCoroutine(CoResetPosition());
		}

		public void StartAnimation() {
			if (_listDeck == null) {
				return;
			}

			// Example: with MoveAnimationObject set, its tween starts at 0.22 s and the decks
			// start from 0.44 s; each deck then adds its own start delay, so delays of 0.1 give
			// 0.44, 0.54 and 0.64.
			float standbyTime = 0.22f;
			if (MoveAnimationObject != null) {
				LeanTween.delayedCall(standbyTime, () => {
					TweenAlpha.Begin(MoveAnimationObject.gameObject, 1.3f, 1.0f).animationCurve = curve;
					TweenPosition.Begin(MoveAnimationObject.gameObject, 1.3f, Vector3.zero).animationCurve = curve;
				});
				standbyTime += standbyTime;
			}

			foreach(DrawnDeck deck in _listDeck) {
				deck.StartDrawAnimation(standbyTime);
				standbyTime += deck.startTween.delay;
			}
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.deckEditorTutorial) {
				if (deckEditor == null) {
					return;
				}

				if (deckEditor.deckBody.tutorrialCabal == 1) {
					DrawnDeck temp = _listDeck.Find(delegate(DrawnDeck a){
						// The arrow is skipped when no deck's champion matches this mid, but the
						// label call below still runs.
						return a.champion.championMid == 10001;
					});
					if (temp != null) {
						MonoBehaviourSingleton<TutorialController>.Instance.SetArrowTarget(temp.gameObject, temp.gameObject.transform.position, false, false);
					}
					// The tutorial label waits until after the last deck's start time.
					LeanTween.delayedCall(standbyTime, () => {
						deckEditor.ActiveTutorialLabel();
					});
				}
			}
		}
		
		void ResetList()
		{
			foreach(var item in _listDeck)
				NGUITools.Destroy(item.gameObject);
			_listDeck.Clear();
		}
		
		DrawnDeck CreateDeck(DeckInfo info, bool isCustom = true)
		{
			// The grid moves 10 units right for every deck created.
			grid.gameObject.transform.localPosition = grid.gameObject.transform.localPosition + (Vector3.right * 10.0f);
			GameObject objDeck = NGUITools.AddChild(grid.gameObject, deckPrefab);
			objDeck.name = info.deckId.ToString();
			
			DrawnDeck deck = objDeck.GetComponent<DrawnDeck>();
			deck.SetDeckInfo(info, isCustom);
			
			UIEventTrigger trigger = deck.GetComponent<UIEventTrigger>();
			if (trigger != null)
			{
				// Only entries that carry a UIEventTrigger can be pressed or clicked.
				EventDelegate.Add(trigger.onClick, OnClickDeck);
				EventDelegate.Add (trigger.onPress, OnPressDeck);
			}
			
			return deck;
		}
		
		void OnPressDeck()
		{
			// Clears every selection first so only the pressed deck stays selected.
			foreach(var item in _listDeck)
				item.selected = false;
			
			GameObject obj = UIEventTrigger.current.gameObject;
			selectedDeck = obj.GetComponent<DrawnDeck>();
			pressField = Vector3.zero;
			pressField = Input.mousePosition;
			if (selectedDeck != null) {
				selectedDeck.selected = true;
			}
		}
		
		void OnClickDeck()
		{
			// Example: pressed at x=500, a click at x=560 fires the callback and one at x=620 does
			// not; vertical movement is not checked.
			if (Input.mousePosition.x > (pressField - Vector3.right*100.0f).x && Input.mousePosition.x < (pressField + Vector3.right*100.0f).x) {
				if (act_onSelectDeck != null) act_onSelectDeck(selectedDeck);
			}
		}
		
		
		private IEnumerator CoResetPosition()
		{
			yield return new WaitForSeconds(0.2f);
			scrollView.ResetPosition();
			grid.Reposition();
			// After the reset, the content shifts 20 units right and the animated object 120 units
			// right; StartAnimation's tween later moves that object to zero.
			scrollView.MoveRelative(new Vector3(20.0f, 0.0f, 0.0f));
			if (MoveAnimationObject != null) {
				Vector3 movePosition = MoveAnimationObject.transform.localPosition;
				movePosition.x += 120f;
				MoveAnimationObject.transform.localPosition = movePosition;
			}
		}
	}
}
