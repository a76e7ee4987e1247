/*
 * Drives the deck-choice screen that comes before editing. Init fetches the shared DeckEditor and
 * starts its setup. Only when that setup reports back does OnCompleteInitEditor prepare the editor
 * widgets, fill the deck list, set header, music and lighting, and call base.Init. Choosing a deck
 * runs OnSelectDeck, which loads it into the editor and moves to DeckEdit. New decks are limited
 * by the user's deck cap; when the cap is reached, a dialog offers a purchase whose response
 * raises maxDeckNum and reloads this screen.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Zallezo
{
	public class DeckSelectForEditSubScene : SubScene
	{
		public DeckListPanel deckListPanel;
		[HideInInspector]
		private DeckEditor deckEditor;
		/// <summary>
		/// Points at the ApplicationModel deck list, captured in OnCompleteInitEditor.
		/// </summary>
		private List<DeckInfo> deckInfoList;

		/// <summary>
		/// Highlight that is shown while the new-deck button is held, and left on once a new deck
		/// is started.
		/// </summary>
		public UISprite newDeckGrow;

	public override void Init()
	{
		// The editor belongs to the main scene and outlives this sub scene, so flags set by
		// earlier screens are still present; the callback below resets several of them.
		deckEditor = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.deckEditor;

		// Hides the list's move-animation sprite before the list is built.
		deckListPanel.MoveAnimationObject.gameObject.GetComponent<UISprite>().alpha = 0f;

		// All remaining setup runs in the callback, so anything that needs an initialised editor
		// must go there and not after this call.
		deckEditor.InitEditor(OnCompleteInitEditor);
	}

		private void OnCompleteInitEditor ()
		{
		deckEditor.gemCase.gameObject.SetActive(true);

		deckEditor.floorCover.IsOpen = false;
		deckEditor.gemCase.Flush();

			deckEditor.gemCase.gameObject.SetActive(true);

			ExtensionMethod.SetVisible (deckEditor.gemCase.gameObject, false);


			// The faction case is marked closed at once but only disabled half a second later,
			// giving the closed state time to take effect first.
			LeanTween.delayedCall(0.5f, delegate() {
				deckEditor.factionCase.gameObject.SetActive(false);
			});
			deckEditor.factionCase.IsOpen = false;


		deckEditor.gemCase.onLeftBorder = false;

		// Selection is routed here so that a tapped deck is loaded into the shared editor.
		deckListPanel.act_onSelectDeck = OnSelectDeck;



		// Builds one entry per deck in the application model's list.
		deckListPanel.CreateList(
			MonoBehaviourSingleton<ApplicationModel>.Instance.deckInfoList,
			true);

		deckEditor.gemCase.Flush();
		deckEditor.collectionGrid.Show(false);

		MonoBehaviourSingleton<HeaderController>.Instance._deckEditor = deckEditor;
		MonoBehaviourSingleton<HeaderController>.Instance.deckWidgets.deckMode.ChangeToggleSprite();
		MonoBehaviourSingleton<HeaderController>.Instance.deckWidgets.isClickPossible = true;
		if( MonoBehaviourSingleton<SubSceneManager>.Instance.previousSSType == SSType.MainMenu ||
			MonoBehaviourSingleton<SubSceneManager>.Instance.previousSSType == SSType.NormalMatch ||
			MonoBehaviourSingleton<SubSceneManager>.Instance.previousSSType == SSType.Duel ||
			MonoBehaviourSingleton<SubSceneManager>.Instance.previousSSType == SSType.PracticeBattle ||
			MonoBehaviourSingleton<SubSceneManager>.Instance.previousSSType == SSType.TournamentMatch ||
			MonoBehaviourSingleton<SubSceneManager>.Instance.previousSSType == SSType.DeckMenu){
			MonoBehaviourSingleton<HeaderController>.Instance.deckWidgets.deckMode.ChangeToggleSprite();
		}
		else{
			MonoBehaviourSingleton<HeaderController>.Instance.deckWidgets.deckMode.ChangeToggleSprite();
		}


		deckInfoList = MonoBehaviourSingleton<ApplicationModel>.Instance.deckInfoList;

		foreach (DeckInfo deckinfo in deckInfoList)
		{
			CardInfo[] cardinfos = deckinfo.cardInfoList;
		}


		MonoBehaviourSingleton<SoundManager>.Instance.PlayLoopBGM(BgmPlayType.DeckEditor);

		RoomManager.ChangeToSimple(0.01f);

		LightManager.ChangeToDeckEditorSetting();
		LightManager.PlayAnimation(LightAnimState.DeckEditor);

		// The base Init runs only after the editor, header and scene lighting are set up.
		base.Init();

		// The tutorial step picks the text to show: step 1 queues one text, step 7 queues two and
		// shows the label, and any other value adds nothing.
		if( MonoBehaviourSingleton<ApplicationModel>.Instance.deckEditorTutorial ){
			if( deckEditor.deckBody.tutorrialCabal == 1 ){
				deckEditor.SetTextInfoList(ClientTextDefs.CABAL_Tutorial_Text1_1);
			}else if( deckEditor.deckBody.tutorrialCabal == 7 ){
				deckEditor.SetTextInfoList(ClientTextDefs.CABAL_Tutorial_Text7_1);
				deckEditor.SetTextInfoList(ClientTextDefs.CABAL_Tutorial_Text7_2);
				deckEditor.ActiveTutorialLabel();
			}
		}
	}

	public override void StartUI()
	{
		base.StartUI();
		MonoBehaviourSingleton<HeaderController>.Instance.DeckModeIconTweenIn();
		deckListPanel.StartAnimation();
		MonoBehaviourSingleton<BoxController>.Instance.BoxFrameActive(false);
	}

		public void onClickBack()
		{
			// Back is blocked for the whole of the editor tutorial.
			if( MonoBehaviourSingleton<ApplicationModel>.Instance.deckEditorTutorial == true ) return;

			MonoBehaviourSingleton<BoxController>.Instance.BoxFrameActive(true);
			deckEditor.floorCover.IsOpen = true;
			deckEditor.gemCase.Flush();
			deckEditor.collectionGrid.Show(false);
			deckEditor.floorCover.IsOpen = false;
			// Clears the search flag and conditions so the next visit to the editor starts
			// unfiltered.
			deckEditor.Searchflg = false;
			deckEditor.searchCondition.Clear();
			MonoBehaviourSingleton<HeaderController>.Instance.DeckModeIconTweenOut();
			// None means no battle menu to return to, so back goes to the main menu.
			if(MonoBehaviourSingleton<SubSceneManager>.Instance.returnBattleMenuSubSceneType == SSType.None){
				MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.MainMenu, 0.5f, false);
			}
			else{
				MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(MonoBehaviourSingleton<SubSceneManager>.Instance.returnBattleMenuSubSceneType, 0.5f, false);
			}
		}

		public void OnClickToggleToCollection()
		{
		}

		public void OnPresss(){
			newDeckGrow.gameObject.SetActive (true);
		}
		public void OnReleases(){
			newDeckGrow.gameObject.SetActive (false);
		}

		public void OnClickNewDeck()
		{
		if( MonoBehaviourSingleton<ApplicationModel>.Instance.deckEditorTutorial == true ) return;

			
			// The limit must be strictly greater than the count. For example, a cap of 5 with 5
			// decks opens the limit dialog instead.
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.maxDeckNum > MonoBehaviourSingleton<ApplicationModel>.Instance.deckInfoList.Count) {
				newDeckGrow.gameObject.SetActive (true);
				
				// The editor is reset for a new deck before moving on to faction choice.
				deckEditor.InitForNewDeck();
				MonoBehaviourSingleton<HeaderController>.Instance.DeckModeIconTweenOut();
				ChangeSubScene(SSType.DeckChooseFaction, 0.5f, false);
			} else {

				// The first callback buys more capacity; the second just reloads this screen.
				DialogLackDeckLimit.Create (DeckCapacityAdd, NoneAction);
			}
		}

		public void DeckCapacityAdd()
		{
			LoadingCircle.Play (true);

			// Takes the first store item whose objectType is 7; if there is none, nothing is
			// bought.
			SellItemInfo item = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSellItemList().Find((SellItemInfo a) => {return a.objectType == 7; });

			if (item != null) {
				// The static completion hook is set before BuyItem so the purchase response
				// reaches this instance.
				StoreManager.onCompleteBuy = OnReceiveResponse;
				MonoBehaviourSingleton<StoreManager>.Instance.BuyItem(item);
			}
		}

		public void NoneAction()
		{
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckSelectForEdit, 0.5f, false);
		}

		public void OnReceiveResponse(ProtocolService.ProtocolServiceBase service)
		{
			if (service.responseObject is ProtocolService.BuyItemService.Response) {

				ProtocolService.BuyItemService.Response response = (ProtocolService.BuyItemService.Response)service.responseObject;
				Debug.Log("ProtocolService.BuyItemService.Response result=" + response.result);

				// Each returned item's num is added to the cap, whatever the result. For example,
				// two items with num 1 raise maxDeckNum by 2. The screen reloads only when result
				// is 0.
				for( int i = 0; i < response.itemInfoList.Count; i++){
					MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.maxDeckNum += response.itemInfoList[i].num;
				}

				if(response.result == 0){
					MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckSelectForEdit, 0.5f, false);
				}
					
				LoadingCircle.Stop(true);
			
			}
		}

		public void OnReceiveResponseError(ProtocolService.ProtocolServiceBase service)
		{
			Debug.Log("OnReceiveResponseError");
		}


		void OnSelectDeck(DrawnDeck ddeck)
		{

		// In the tutorial only the deck whose champion mid is 10001 can be chosen; choosing it
		// also hides the tutorial arrow.
		if (MonoBehaviourSingleton<ApplicationModel>.Instance.deckEditorTutorial == true) {
			if (ddeck.champion.championMid != 10001) {
				return;
			}
			MonoBehaviourSingleton<TutorialController>.Instance.ArrowActiveChange (false);
		}
			// The deck is copied into the editor before the scene change so that DeckEdit opens
			// with it.
			deckEditor.SetDeckByDrawnDeck(ddeck);
			MonoBehaviourSingleton<HeaderController>.Instance.DeckModeIconTweenOut();
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckEdit, 0.5f, false);
		}
	}
}
