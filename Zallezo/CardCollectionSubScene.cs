/*
 * Runs the card collection sub-scene on top of the shared DeckEditor, which it takes from the main
 * widgets in Start and wires to its own left and right buttons. Start opens the editor's faction
 * case and floor cover, loads card data, and subscribes to floor-cover and rotate-grid card
 * events; OnDestroy removes those subscriptions. Faction clicks are subscribed in OnEnable and
 * removed in OnDisable, which also clears the search state. A clicked card is marked as seen, has
 * its grid cell refreshed after 0.5 s, and opens the card detail sub-scene. The back, search and
 * editor buttons reset editor state and switch sub-scenes.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

namespace Zallezo
{
	/// <summary>
	/// Sub sceneのApplication initialize
	/// </summary>
	public class CardCollectionSubScene : SubScene
	{
		/// <summary>
		/// Assigned only in Start; OnDisable, OnDestroy and every button handler dereference it, so
		/// they depend on Start having run first.
		/// </summary>
		DeckEditor deckEditor;
		public UIButton rightButton, leftButton, offSearchBtn, onSearchBtn;

		/// <summary>
		/// Reads through deckEditor, so it is only usable after Start has assigned the editor.
		/// </summary>
		public DeckRotateGrid gridPage{
			get{ return deckEditor.gridPage; }
		}
	 
		public override void Start()
		{
			base.Start();
			MonoBehaviourSingleton<HeaderController>.Instance.deckWidgets.deckMode.ChangeToggleSprite();

			MonoBehaviourSingleton<HeaderController>.Instance.deckWidgets.isClickPossible = true;

			deckEditor = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.deckEditor;
			deckEditor.leftButton	= leftButton;
			deckEditor.rightButton	= rightButton;
			ExtensionMethod.SetVisible(deckEditor.gemCase.gameObject, true);
			deckEditor.factionCase.gameObject.SetActive(true);
			for (int i = 0; i < deckEditor.factionCase.plateList.Count; i++) {
				deckEditor.factionCase.plateList[i].gameObject.SetActive(true);
			}
			deckEditor.floorCover.IsOpen = true;

			deckEditor.InitCardData(true);
			// Both events are static, so these handlers outlive a disabled sub-scene; OnDestroy
			// removes the same delegates so a destroyed instance is not called.
			DeckFloorCover.onOpen += deckEditor.collectionGrid.OnFloorCoverOpen;
			DeckRotateGrid.cardEvent += OnCardEventRotateGrid;

			// The gem case is made visible at the top of Start, but after card data is loaded it
			// ends up hidden.
			deckEditor.gemCase.gameObject.SetActive(false);
		}
		
		void OnEnable () {
			DeckFactionCase.onClickFaction += OnClickFaction;
		}
		
		void OnDestroy () {
			DeckFloorCover.onOpen -= deckEditor.collectionGrid.OnFloorCoverOpen;
			DeckRotateGrid.cardEvent -= OnCardEventRotateGrid;
		}

		void OnDisable () {
			DeckFactionCase.onClickFaction -= OnClickFaction;
			// Leaving the sub-scene drops any search filter, so BringToForeground later shows the
			// off-search button.
			deckEditor.searchCondition.Clear();
			deckEditor.Searchflg = false;
		}
		
		/// <summary>
		/// ボタンを左に動かすイベント
		/// </summary>
		public void OnMoveLeft()
		{
			deckEditor.onClickLeft();
		}
		
		/// <summary>
		/// ボタンを右に動かすイベント
		/// </summary>
		public void OnMoveRight()
		{
			deckEditor.onClickRight();
		}
		
		// Subシーンを戻る
		public void OnClickBack()
		{
			MonoBehaviourSingleton<BoxController>.Instance.BoxFrameActive(true);
			// Stops every running LeanTween tween, not only this scene's, before the grid and
			// floor cover are closed.
			LeanTween.cancelAll(true);

			deckEditor.gemCase.Flush();
			deckEditor.collectionGrid.Show(false);
			deckEditor.floorCover.IsOpen = false;
			deckEditor.Searchflg = false;
			deckEditor.gemCase.gameObject.SetActive(false);
			deckEditor.searchCondition.Clear();
			// No return target (None) is sent to MainMenu instead; any other target is used as
			// stored.
			if (MonoBehaviourSingleton<SubSceneManager>.Instance.returnBattleMenuSubSceneType == SSType.None) {
				// Both branches tween out the deck mode icon and use a 0.5 s transition; only the
				// target sub-scene differs.
				MonoBehaviourSingleton<HeaderController>.Instance.DeckModeIconTweenOut();
				MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.MainMenu, 0.5f, false);
			} else {
				MonoBehaviourSingleton<HeaderController>.Instance.DeckModeIconTweenOut();
				MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(MonoBehaviourSingleton<SubSceneManager>.Instance.returnBattleMenuSubSceneType, 0.5f, false);
			}
			
		}

		// Searchシーンを移動
		public void OnClickSearch() {
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckSearch, 0.5f, true);
		}
		
		// EditorModeと切り替え
		public void OnClickToggleToEditor() {
			LeanTween.cancelAll(true);
			// Repeats the same state reset as OnClickBack, except the floor cover is left open and
			// the box frame untouched.
			deckEditor.gemCase.Flush();
			// 歯車床のテクスチャ表示を元に戻す
			deckEditor.collectionGrid.Show(false);
			deckEditor.Searchflg = false;
			deckEditor.searchCondition.Clear();

			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckSelectForEdit, 0.5f, false);
		}

		// カードのイベント
		private void OnCardEventRotateGrid(System.Object sender, DrawnCardEventArgs e) 
		{
			DrawnCard dc = (e.data is DrawnCard) ? e.data as DrawnCard : null;
			
			// Only Click events are handled; every other event type from the rotate grid is
			// ignored.
			if (e.type == DrawnCardEventType.Click) {
				OnClickCard(dc);
			}
		}
		
		// カードをクリック時
		private void OnClickCard(DrawnCard dc) {
			deckEditor.currentSelectdCard = dc;
			MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLA07_Deck_Click, SePlayType.Once);
			// Clearing newFlag comes before the delayed cell update, so the refreshed cell is
			// drawn from the card info already marked as seen.
			dc.cardInfo.newFlag = 0;

			// The 0.5 s delay matches the 0.5 s transition passed to ChangeSubScene below.
			LeanTween.delayedCall(0.5f, ()=> {
				gridPage.gridInfo.UpdateCellByCard(dc.cardInfo);
			});

			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckCardDetail, 0.5f, true);
		}

		public override void BringToForeground()
		{
             
			// The two search buttons are mutually exclusive: the on-search button appears only
			// while Searchflg is set.
			if (deckEditor.Searchflg) {
				offSearchBtn.gameObject.SetActive(false);
				onSearchBtn.gameObject.SetActive(true);
			} else {
				offSearchBtn.gameObject.SetActive(true);
				onSearchBtn.gameObject.SetActive(false);
			}

			// Base BringToForeground is not called here; SearchDelay calls it after 0.5 s and then
			// tells the editor it is in the foreground.
			StartCoroutine(SearchDelay());
		}

		private void OnClickFaction(FactionType type)
		{
			// Faction clicks filter the collection grid directly, with no change to the stored
			// search condition.
			deckEditor.collectionGrid.FilterFaction(type);
		}

		public IEnumerator SearchDelay () {
			yield return new WaitForSeconds (0.5f);
			base.BringToForeground();
			deckEditor.OnForeground();
		}

	}
}
