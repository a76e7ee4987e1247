/*
 * Drives deck editing on the collection screen, keeping its state in a separately loaded DeckBody
 * and forwarding most properties to it. InitEditor loads that body through SubSceneManager when it
 * is missing. InitCardData then builds the owned-card list and fills the collection grid before
 * the caller's callback runs. Cards move between the grid and the gem case through
 * AddDrawCardToEdit and RemoveCardFromEdit, which mark the deck as edited and refresh the
 * remaining counts and the count label. SaveDeck checks the 30-card and aspiroi rules, numbers new
 * decks and sends a DeckEditService request; its response replaces the model's deck list and runs
 * saveDeckCallBack. OnExit destroys the body, so the editor must be initialised again before
 * further use.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zallezo
{
	// コレクション画面におけるデッキ編集を担当する。
	public class DeckEditor : MonoBehaviour
	{
		/// <summary>
		/// Scene object that holds the editor's data and widgets; InitEditor loads it on demand and
		/// OnExit destroys it.
		/// </summary>
		public DeckBody deckBody;

		private int maximumDeckId = 0;

		/// <summary>
		/// Search filters keyed by condition name; SetSearchCondition refills it with copies of the
		/// caller's lists.
		/// </summary>
		public Dictionary<string, List<object>> searchCondition = new Dictionary<string, List<object>>();

		/// <summary>
		/// Action run once a save completes or is skipped: onClickDoneButton sets it, SaveDeck or
		/// OnReceiveResponse invokes it, and ReNameDeck clears it.
		/// </summary>
		private EventDelegate.Callback saveDeckCallBack;

		/// <summary>
		/// Deck list used only for the new-deck name check in SetNewDeck; entries are appended
		/// there and never removed.
		/// </summary>
		private List<DeckInfo> appDeckInfoList = new List<DeckInfo>();

		/// <summary>
		/// Sub-scene captured in InitEditor that onClickBack uses as its return target.
		/// </summary>
		private SSType _previousSStype = SSType.None;

		/// <summary>
		/// Becomes true once a card is added or removed; SaveDeck sends a request only while it is
		/// set, and the done callback clears it.
		/// </summary>
		public bool _isEdited = false;

		public string currentsearch;

		/// <summary>
		/// Set by SetSearchCondition so that the next OnForeground resets the grid to its first
		/// page.
		/// </summary>
		private bool _hasSearchCondition = false;

		/// <summary>
		/// Held until InitAfterLoad runs it once.
		/// </summary>
		private System.Action initCallback = null;

		/// <summary>
		/// Base name for new decks; SetNewDeck appends a number to keep names unique.
		/// </summary>
		private string newCabal = "New CABAL";

		/// <summary>
		/// This and the following properties forward to deckBody or its wgt widgets, so reading
		/// them before the body is loaded or after OnExit throws NullReferenceException.
		/// </summary>
		public List<Color> boardColor {
			get {
				return deckBody.boardColor;
			}
		}

		public List<Color> gemCaseColor {
			get {
				return deckBody.gemCaseColor;
			}
		}

		public DeckBody.GemShakeParams gemShekeParams {
			get {
				return deckBody.gemShekeParams;
			}
		}

		public DeckFloorCover floorCover {
			get {
				return deckBody.wgt.floorCover;
			}
		}

		public DeckFactionCase factionCase {
			get {
				return deckBody.wgt.factionCase;
			}
		}

		public GemCaseVelvet gemCase {
			get {
				return deckBody.wgt.gemCase;
			}
		}

		public Transform deckBodyTrans
		{
			get {
				return deckBody.transform;
			}
		}

		public CommonCard cardDetail
		{
			get {
				return deckBody.wgt.cardDetail;
			}
		}

		public GameObject deckMenuBtn
		{
			get {
				return deckBody.wgt.deckMenuBtn;
			}
		}

		public CommonCard selectedChampion
		{
			get {
				return deckBody.wgt.selectedChampion;
			}
		}

		public DeckRotateGrid gridPage
		{
			get {
				return deckBody.wgt.collectionGrid.gridPage;
			}
		}

		public DeckRotateGridInfo gridInfo {
			get {
				// Reads deckBody.gridPage directly, while gridPage goes through collectionGrid.
				return deckBody.gridPage.gridInfo;
			}
		}

		public CollectionCards collectionGrid
		{
			get {
				return deckBody.wgt.collectionGrid;
			}
		}

		public CardDetail3D cardDetail3D
		{
			get {
				return deckBody.wgt.cardDetail3D;
			}
		}

		public List<UIToggle> toggleLists
		{
			get {
				return deckBody.toggleLists;
			}

			set
			{
				deckBody.toggleLists = value;
			}
		}

		public bool Searchflg
		{
			get {
				return deckBody.Searchflg;
			}

			set
			{
				deckBody.Searchflg = value;
			}
		}

		public bool changeAspiroi {
			get {
				return deckBody.changeAspiroi;
			}

			set
			{
				deckBody.changeAspiroi = value;
			}
		}

		public DeckInfo currentDeckInfo
		{
			get {
				return deckBody.currentDeckInfo;
			}

			set
			{
				deckBody.currentDeckInfo = value;
			}
		}

		public List<CardInfo> AspiroiCardInformation {
			get {
				return deckBody.AspiroiCardInformation;
			}

			set
			{
				deckBody.AspiroiCardInformation = value;
			}
		}

		public FactionType currentFaction {
			get {
				return deckBody.currentFaction;
			}

			set
			{
				deckBody.currentFaction = value;
			}
		}

		public UIButton leftButton {
			get {
				return deckBody.leftButton;
			}

			set
			{
				deckBody.leftButton = value;
			}
		}

		public UIButton rightButton {
			get {
				return deckBody.rightButton;
			}

			set
			{
				deckBody.rightButton = value;
			}
		}

		public UILabel cardNumLabel {
			get {
				return deckBody.cardNumLabel;
			}

			set
			{
				deckBody.cardNumLabel = value;
			}
		}

		public GLStandardButton endIcon {
			get {
				return deckBody.endIcon;
			}

			set
			{
				deckBody.endIcon = value;
			}
		}

		public DrawnCard currentSelectdCard
		{
			get {
				return deckBody.currentSelectdCard;
			}

			set
			{
				deckBody.currentSelectdCard = value;
			}
		}

		public List<CardInfo> cards {
			get {
				return deckBody.cards;
			}

			set
			{
				deckBody.cards = value;
			}
		}

		/// <summary>
		/// A value of -1 marks a deck that has not been saved yet; SaveDeck replaces it with a
		/// fresh ID.
		/// </summary>
		public int editingDeckId {
			get {
				return deckBody.editingDeckId;
			}

			set
			{
				deckBody.editingDeckId = value;
			}
		}

		public ChampionInfo champion
		{
			get {
				return deckBody.champion;
			}

			set
			{
				deckBody.champion = value;
			}
		}

		public DrawnDeck currentDeckCard
		{
			get {
				return deckBody.currentDeckCard;
			}

			set
			{
				deckBody.currentDeckCard = value;
			}
		}

		public int lastEditDeckid {
			get {
				return deckBody.lastEditDeckid;
			}

			set
			{
				deckBody.lastEditDeckid = value;
			}
		}

		public float deleteCardTime {
			get {
				return deckBody.deleteCardTime;
			}

			set
			{
				deckBody.deleteCardTime = value;
			}
		}

		public float championDrawTime {
			get {
				return deckBody.championDrawTime;
			}

			set
			{
				deckBody.championDrawTime = value;
			}
		}

		public float effectDeleteTime {
			get {
				return deckBody.effectDeleteTime;
			}

			set
			{
				deckBody.effectDeleteTime = value;
			}
		}

		public int deleteDeckID {
			get {
				return deckBody.deleteDeckID;
			}

			set
			{
				deckBody.deleteDeckID = value;
			}
		}

		/// <summary>
		/// デッキビューアを初期化する。
		/// </summary>
		public void InitEditor (System.Action initCB)
		{
			// Activation must come first: InitCardData ends in StartCoroutine, which Unity does
			// not allow on an inactive object.
			gameObject.SetActive(true);

			initCallback = initCB;
			
			// Captured now so that onClickBack returns to the scene that came before this editor.
			_previousSStype = MonoBehaviourSingleton<SubSceneManager>.Instance.previousSSType;

			// With no body loaded, initialisation continues asynchronously in OnCompleteLoadBody;
			// otherwise it runs at once.
			if (deckBody == null)
			{
				MonoBehaviourSingleton<SubSceneManager>.Instance.LoadOptionPartsInstance(
					OptionPartsType.DeckEditor,
					OnCompleteLoadBody);
			}
			else
			{
				InitAfterLoad();
			}
		}

		private void OnCompleteLoadBody(GameObject obj)
		{
			// The loaded object must carry a DeckBody component, because every forwarding property
			// depends on it.
			deckBody = obj.GetComponent<DeckBody>();

			InitAfterLoad();
		}

		private void InitAfterLoad()
		{
			InitCardData();

			if (initCallback != null) {
				initCallback();
				// Cleared after the call so that a later InitAfterLoad without a new callback does
				// not run it again.
				initCallback = null;
			}
		}

		/// <summary>
		/// 画面遷移時の特別処理。
		/// </summary>
		public void OnExit()
		{
			// Destroying the body forces the next InitEditor to load a fresh one.
			gameObject.SetActive(false);

			if (deckBody != null)
			{
				Destroy(deckBody.gameObject);
				deckBody = null;
			}
		}

		/// <summary>
		/// カード一覧の初期化。
		/// </summary>
		public void InitCardData(bool all = false)
		{
			// cards forwards to deckBody.cards, so the list is refilled in place and any holder of
			// the same list sees the change.
			cards.Clear();
			var cardList = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetAllCard();

			if (cardList != null) {
				foreach (var card in cardList) {
					// Copies ownership from the application model into the master card. With all
					// false an unowned card is skipped; with all true it stays in the list with
					// num 0.
					var appCard	= MonoBehaviourSingleton<ApplicationModel>.Instance.GetCard(card.mid);
					if (appCard != null) {
						card.num = appCard.num;
						card.newFlag = appCard.newFlag;
					} else {
						if(all == true){
							card.num = 0;
						} else {
							continue;
						}
					}
					// Only cards with token 0 go into the list.
					if (card.token == 0) {
						cards.Add(card);
					}

				}
			}
			// Sorts by mana cost, then by mid, through CompareCardInfo.
			cards.Sort(CompareCardInfo);

			if (all == true) {
				var championList = MonoBehaviourSingleton<ApplicationModel>.Instance.championInfoList;
				// Walks the champions backwards and inserts each one at index 0, so they end up at
				// the front in the model's order. For champions A, B, C the inserts are C, then B,
				// then A, which puts A, B, C ahead of the sorted cards.
				for (int i = championList.Count-1; i >=0; i--) {
					int championMid = championList[i].mid;
					var champion = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetCard(championMid);
					champion.spellType = (short)ApplicationConfig.EstimatedSpellTypes.CHAMPION;
					champion.enableFlag = championList[i].enable_flag;
					cards.Insert(0, champion);
				}
			}

			// cards is non-null here, so ChangeCollection starts the grid build instead of calling
			// ResetCardData.
			ChangeCollection(cards, all);
		}

		/// <summary>
		/// カード一覧の初期化。
		/// </summary>
		public void ResetCardData(bool all = false)
		{
			// Builds the list the same way as InitCardData but starts the grid coroutine directly;
			// ChangeCollection(null) lands here with all false.
			cards.Clear();
			var cardList = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetAllCard();

			if (cardList != null) {
				foreach (var card in cardList) {
					var appCard	= MonoBehaviourSingleton<ApplicationModel>.Instance.GetCard(card.mid);
					if (appCard != null) {
						card.num = appCard.num;
						card.newFlag = appCard.newFlag;
					} else {
						if(all == true){
							card.num = 0;
						} else {
							continue;
						}
					}
					if (card.token == 0) {
						cards.Add(card);
					}

				}
			}
			cards.Sort(CompareCardInfo);

			if (all == true) {
				var championList = MonoBehaviourSingleton<ApplicationModel>.Instance.championInfoList;
				for (int i = championList.Count-1; i >=0; i--) {
					int championMid = championList[i].mid;
					var champion = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetCard(championMid);
					champion.spellType = (short)ApplicationConfig.EstimatedSpellTypes.CHAMPION;
					champion.enableFlag = championList[i].enable_flag;
					cards.Insert(0, champion);
				}
			}

			StartCoroutine(collectionGrid.MakeCollection(cards));
		}

		/// <summary>
		/// コスト・IDによる比較。
		/// </summary>
		public int CompareCardInfo(CardInfo x, CardInfo y)
		{
			// 1) cost
			if (x.manaCost > y.manaCost) { return 1; }
			if (x.manaCost < y.manaCost) { return -1; }

			// 2) mid
			if (x.mid > y.mid) { return 1; }
			if (x.mid < y.mid) { return -1; }

			// Cards with equal cost and equal mid compare as equal. Example: cost 2 mid 10 against
			// cost 2 mid 5 passes both cost checks and returns 1, so mid 5 sorts first.
			return 0;
		}

		public void onClickRight ()
		{
			collectionGrid.OnMoveRight();
		}
		public void onClickLeft ()
		{
			collectionGrid.OnMoveLeft();
		}

		public void OnForeground()
		{
			// Resets to page 0 once per SetSearchCondition call, and only when the condition
			// dictionary has at least one key; with an empty dictionary the flag stays set.
			if (_hasSearchCondition) {
				if (searchCondition.Count > 0)
				{
					collectionGrid.currentPage = 0;
					_hasSearchCondition = false;
				}
			}
		}

		/// <summary>
		/// デッキ新規作成時の初期化。
		/// </summary>
		public void InitForNewDeck()
		{
			// Empties the gem case and drops the deck info, so SetNewDeck will build a new one.
			gemCase.Flush();
			currentDeckInfo = null;
		}

		/// <summary>
		/// チャンピオン選択時の動作。
		/// </summary>
		public void SetChampionCard(DrawnCard dc) {
			// Destroys any champion already in the slot before the new card takes its place.
			ResetChampion();

			selectedChampion.drawnCard = dc as DrawnCard3D;

			// The card is reparented first so the local-Z tween moves it relative to the champion
			// slot. After 0.05 s a second tween carries it to the slot's world position over 0.45
			// s.
			dc.gameObject.transform.parent = selectedChampion.transform;
			LeanTween.moveLocal (dc.gameObject, new Vector3 (dc.transform.localPosition.x, dc.transform.localPosition.y, 0.05f), 0.05f).setEase (MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);
			LeanTween.delayedCall (0.05f, () => {
				LeanTween.move (dc.gameObject, selectedChampion.transform.position, 0.45f).setEase (MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);
			});
		}

		/// <summary>
		/// デッキ情報を新規初期化する。
		/// </summary>
		public void SetNewDeck(int championMid)
		{
			champion = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetChampion(championMid);

			// デッキ情報が存在しない場合は作る
			if (currentDeckInfo == null) {
				// Gathers the existing decks for the name check; entries from earlier calls stay
				// in the list.
				appDeckInfoList.AddRange(MonoBehaviourSingleton<ApplicationModel>.Instance.deckInfoList);

				// デッキ名は重複不可
				int max = 1;
				editingDeckId = -1;
				var info = new DeckInfo();
				info.deckName = newCabal;
				// Each pass that finds the current name taken raises the suffix. Example: with
				// "New CABAL" and "New CABAL 2" taken, pass 0 gives "New CABAL 2", pass 1 gives
				// "New CABAL 3", and later passes find that name free. Count + 1 passes allow one
				// raise per listed deck plus one.
				for (int j = 0; j <= appDeckInfoList.Count; j++)
				{
					if(appDeckInfoList.Exists(x => x.deckName == info.deckName))
					{
						max++;
						info.deckName = newCabal + " " + max;
					}
				}

				// Only reached when no deck info exists; a deck info set earlier is kept and only
				// the champion above changes.
				info.championMid = champion.championMid;
				currentDeckInfo = info;
			}
		}

		/// <summary>
		/// ドローンデッキ情報を元にデッキ情報を初期化する。
		/// </summary>
		public void SetDeckByDrawnDeck(DrawnDeck ddeck)
		{
			// 最後に編集したデッキidを保存
			lastEditDeckid = ddeck.deckId;

			editingDeckId = ddeck.deckId;
			// A new DeckInfo built from the drawn deck's info becomes the edited deck;
			// CreateEditingDeck below reads its cardInfoList, so this must be set first.
			currentDeckInfo = new DeckInfo(ddeck.deckInfo);

			// チャンピオン情報の初期化
			champion = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetChampion(ddeck.deckInfo.championMid);
			// The champion is marked as such before selectedChampion.Init renders it; the effect
			// is added only when Init produced a drawn card.
			champion.baseCard.spellType = (short)ApplicationConfig.EstimatedSpellTypes.CHAMPION;
			selectedChampion.Init(champion.baseCard);
			if ( selectedChampion.drawnCard != null )
				selectedChampion.drawnCard.CreateChampionEfect(selectedChampion.drawnCard.gameObject, championDrawTime, effectDeleteTime);

			// 勢力を保存
			currentFaction = (FactionType)champion.faction;

			// 指定デッキで編集を始める
			CreateEditingDeck();
		}

		/// <summary>
		/// 検索画面へ遷移。
		/// </summary>
		public void OnClickSearch()
		{
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(
				SSType.DeckSearch);
		}

		/// <summary>
		/// デッキカードを破棄する。
		/// </summary>
		public void DestroyDeckCard()
		{
			// Destroys every object tagged "deckCard" in the scene, not only this editor's.
			var p = GameObject.FindGameObjectsWithTag("deckCard");
			foreach(GameObject g in p){
				Destroy(g);
			}
		}

		/// <summary>
		/// 前画面に戻る。
		/// </summary>
		public void onClickBack ()
		{
			// Returns to the scene captured in InitEditor with a 0.5 s transition.
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene (_previousSStype, 0.5f, false);
		}

		public void onClickCloseCardInfomation()
		{
			MonoBehaviourSingleton<CameraManager>.Instance.ShowBlackWall(false, 0f, 0.5f, 0.4f);

			cardDetail.gameObject.SetActive(false);

			MonoBehaviourSingleton<DialogManager>.Instance.Complete();
		}

		/// <summary>
		/// デッキ作成完了ボタン押下時の動作。
		/// </summary>
		public void onClickDoneButton()
		{
			// ReNameDeck clears the field, so a later rename response does not run this
			// callback.
			saveDeckCallBack = () =>
			{
				// Runs after a successful save, or at once when nothing changed or the deck is
				// empty, and also on YES in the dialog shown when the deck does not hold 30 cards.
				_isEdited = false;

				ResetChampion();
				collectionGrid.Show(false);
				floorCover.IsOpen = false;

				// 前ページに復帰
				MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(
					SSType.DeckSelectForEdit, 0.5f, false);
			};

			// SaveDeck decides when the callback above runs; when the aspiroi check fails it does
			// not run at all.
			SaveDeck();
		}

		/// <summary>
		/// カバーの開閉制御。
		/// </summary>
		public void CoverControl(bool isOpenAgein, FactionType activeType = FactionType.None, bool isActiveCover = true, bool isDeckCardActive = true)
		{
			// The cover closes at once; the case layout below changes after 0.7 s, and the cover
			// reopens only if isOpenAgein is set.
			floorCover.IsOpen = false;
			// 動的にカバーを表示する場合にオリジナルデッキのプレートを非表示（初期は全プレート表示）
			LeanTween.delayedCall(0.7f, 
				() => 
				{
					if (isDeckCardActive == false)
					{
						gemCase.gameObject.SetActive(false);
					}
					
					if (isActiveCover)
					{
						floorCover.IsOpen = false;
						factionCase.gameObject.SetActive(true);

						// plateList[0] is shown for Order and plateList[1] for War; any other type
						// shows both, so the list needs at least two plates.
						if (activeType == FactionType.Order)
						{
							factionCase.plateList[0].gameObject.SetActive(true);
							factionCase.plateList[1].gameObject.SetActive(false);
						}
						else if (activeType == FactionType.War)
						{
							factionCase.plateList[0].gameObject.SetActive(false);
							factionCase.plateList[1].gameObject.SetActive(true);
						}
						else
						{
							factionCase.plateList[0].gameObject.SetActive(true);
							factionCase.plateList[1].gameObject.SetActive(true);
						}
					}
					else
					{
						factionCase.gameObject.SetActive(false);
					}

					if (isOpenAgein)
					{
						floorCover.IsOpen = true;
					}
				});
		}

		/// <summary>
		/// デッキ情報を保存する。
		/// </summary>
		public void SaveDeck()
		{
			// Deck contents come from the gem case, so the rules below check what is on screen.
			var deckInfoList	= GetSendCardList();

			// Counts copies, not entries: two entries with num 2 and 1 give 3.
			int num = 0;
			foreach (var card in deckInfoList) {
				num += card.num;
			}
			// Any total other than exactly 30 shows a dialog; YES runs saveDeckCallBack without
			// saving, and NO does nothing.
			if (num != 30) {
				string message = ClientTextDefs.DeckEditor_CantSaveMessage;
				DialogTwoButton.Create(
						ClientTextDefs.DeckEditor_CantSaveTitle,
						message,
						"YES",
						"NO",
						ConstantValue.ColorGreen,
						ConstantValue.ColorRed,
						saveDeckCallBack,
						null
				);
				return;
			}

			// A champion's paired aspiroi card in the deck blocks saving, and the callback does
			// not run.
			if (CheckInDeckAspiroi ()) {
				string message = ClientTextDefs.DeckEditor_CantSaveAspiroiMessage;
				DialogOneButton.Create(
						ClientTextDefs.DeckEditor_CantSaveTitle,
						message
					);
				return;
			}

			// An unchanged deck skips the request and goes straight to the callback.
			if (_isEdited == false)
			{
				if (saveDeckCallBack != null) {
					saveDeckCallBack();
				}
				return;
			}
			// 新規デッキの場合はIDをここで採番
			if (editingDeckId == -1) {
				// A new deck takes the highest existing ID plus one: IDs 3 and 7 give 8, and an
				// empty list gives 1.
				var deckList = MonoBehaviourSingleton<ApplicationModel>.Instance.deckInfoList;
				int maxId = 0;
				if (deckList.Count > 0) {
					foreach (var deckInfo in deckList) {
						if (deckInfo.deckId > maxId)
						{
							maxId = deckInfo.deckId;
						}
					}
				}
				editingDeckId = (maxId+1);
			}

			// The request carries the gem case list, and the callback waits for OnReceiveResponse.
			// lastEditDeckid is updated as soon as the request is sent, not when the response
			// arrives.
			if (deckInfoList.Count != 0) {
				var service = new Zallezo.ProtocolService.DeckEditService();
				service.onReceiveResponse		+= OnReceiveResponse;
				service.onReceiveResponseError	+= OnReceiveResponseError;
				service.request.deckId			= editingDeckId;
				service.request.deckName		= currentDeckInfo.deckName;
				service.request.championMid		= champion.championMid;
				service.request.cardInfoList	= deckInfoList;
				ProtocolManager.Request(service);

				Analytics.SendDeckChange (editingDeckId, deckInfoList);

				lastEditDeckid = editingDeckId;
			} else {
				if (saveDeckCallBack != null) {
					saveDeckCallBack();
				}
			}
		}

		/// <summary>
		/// デッキ名変更だけ行うプロトコル。
		/// </summary>
		public void ReNameDeck(List<SendCardData> requestDeckInfoList)
		{
			// Sending with no callback makes OnReceiveResponse fall back to its scene check.
			saveDeckCallBack = null;
			var service = new Zallezo.ProtocolService.DeckEditService();
			service.onReceiveResponse		+= OnReceiveResponse;
			service.onReceiveResponseError	+= OnReceiveResponseError;
			service.request.deckId			= editingDeckId;
			service.request.deckName		= currentDeckInfo.deckName;
			// Unlike SaveDeck, this takes the champion from currentDeckInfo rather than from the
			// champion property.
			service.request.championMid		= currentDeckInfo.championMid;
			service.request.cardInfoList	= requestDeckInfoList;
			ProtocolManager.Request(service);
		}

		/// <summary>
		/// デッキ編集要求に対して応答を受け取った時のハンドラ。
		/// </summary>
		public void OnReceiveResponse(Zallezo.ProtocolService.ProtocolServiceBase service)
		{
			// Responses of any other type are ignored.
			if (service.responseObject is Zallezo.ProtocolService.DeckEditService.Response) {
				var response = (Zallezo.ProtocolService.DeckEditService.Response)service.responseObject;

				// The server's deck list replaces the model's whole list.
				MonoBehaviourSingleton<ApplicationModel>.Instance.deckInfoList	= response.deckInfoList;

				if (saveDeckCallBack != null) {
					saveDeckCallBack();
				} else {
					// With no callback, as after ReNameDeck, it returns to deck selection only
					// when that was the previous scene.
					if(MonoBehaviourSingleton<SubSceneManager>.Instance.previousSSType == SSType.DeckSelectForEdit)
					{
						// 前ページに復帰
						MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(
							SSType.DeckSelectForEdit, 0.5f, false);
					}
				}
			}
		}


		public void OnReceiveResponseError(Zallezo.ProtocolService.ProtocolServiceBase service)
		{
			Debug.Log("OnReceiveResponseError", 0, 1);
		}

		/// <summary>
		/// 検索条件をセットする。
		/// </summary>
		public void SetSearchCondition(Dictionary<string, List<object>> dic)
		{
			Debug.Log("set search condition ----------------", 0, 1);

			_hasSearchCondition = true;

			// Each list is copied so that later changes to the caller's lists do not reach
			// searchCondition; keys with empty lists are kept.
			searchCondition.Clear();
			bool hasCondition = false;
			foreach (var c in dic) {
				if (c.Value.Count != 0) {
					hasCondition = true;
				}
				var copy = new List<object>( c.Value );
				searchCondition.Add(c.Key, copy);
			}
		}

		public bool CheckOnMirror(Vector3 position)
		{
			// True when the position matches the champion slot's world position, with 0.03 passed
			// to GameUtil.CompareVector3.
			return GameUtil.CompareVector3(selectedChampion.transform.position, position, 0.03f);
		}

		public bool AddDrawCardToEdit(DrawnCard dc)
		{
			CardInfo mCard = dc.cardInfo;
			// When the card is refused nothing changes, and false is returned.
			if (!CheckEnabledAddDeck(mCard.mid))
			{
				return false;
			}

			// Order matters: the card enters the gem case before the grid cell is reloaded, so
			// GetPerfectCardInfoForEdit subtracts it from the remaining count.
			gemCase.Add(dc, true);

			gridPage.RemoveFunc(dc);
			_isEdited = true;
			gridPage.ReloadByCard(GetPerfectCardInfoForEdit(mCard.mid));
			UpdateDeckCardNum();

			return true;
		}

		/// <summary>
		/// 現在編集しているデッキ情報から、選択列から指定のカードを削除する。
		/// </summary>
		public void RemoveCardFromEdit(DrawnCard dc)
		{
			_isEdited = true;

			// The card leaves the gem case first so that the reloaded cell shows the returned
			// copy.
			gemCase.Remove(dc, false);

			gridPage.ReloadByCard(GetPerfectCardInfoForEdit(dc.mid), dc);
			UpdateDeckCardNum();
		}

		/// <summary>
		/// カード一覧の徴収結果をセットする。
		/// </summary>
		public void ChangeCollection(List<CardInfo> _cards = null, bool all = false)
		{
			// A null list rebuilds the collection from the model with all false.
			if (_cards == null) {
				ResetCardData();
				return;
			}

			// The grid is filled from _cards as given. When InitCardData passes cards
			// itself, _cards is that same list, already refilled.
			
			StartCoroutine(collectionGrid.MakeCollection(_cards));
		}

		public int InDeckCardNum(int mid)
		{
			// Counts gem-case entries with this mid; CheckEnabledAddDeck caps the count at 2.
			int num = gemCase.GetInDeckGemListByMid(mid).Count;

			return num;
		}

		private void addcardIcon(CardInfo cd)
		{
			var box = MonoBehaviourSingleton<BoxController>.Instance;
			for (int i=0;i<8; i++)
			{
				if (gridInfo.cellInfoes[i].name.text == cd.name){
				}
			}
		}

		private void CardNumUpdate(CardInfo cd, bool flg)
		{
			var box = MonoBehaviourSingleton<BoxController>.Instance;
			for (int i=0;i<8; i++)
			{
				if (gridInfo.cellInfoes[i].name.text == cd.name){
				}
			}
		}


		private void removeCardIcon(DrawnCard cd)
		{
			var box = MonoBehaviourSingleton<BoxController>.Instance;
			for (int i=0;i<8; i++)
			{
				if (gridInfo.cellInfoes[i].name.text == cd.cardInfo.name){
				}
			}
		}

		public int GetCardNum()
		{
			// Total cards in the gem case; CheckEnabledAddDeck stops additions at 30.
			return gemCase.gemsNum;
		}

		public List<CardInfo> GetList()
		{
			return cards;
		}

		/// <summary>
		/// デッキ編集用に使ったカード情報リストをリセットする。
		/// </summary>
		public void ResetUseCardList(List<CardInfo> list)
		{
			for (int j=0; j < list.Count; j++) {
				// Sets inDeckNum to zero on each entry in place.
				list[j].inDeckNum = 0;
			}
		}

		/// <summary>
		/// デッキへの追加が可能かを判定する。
		/// </summary>
		public bool CheckEnabledAddDeck(int mid)
		{
			// Cards missing from the collection list are refused; this covers tokens and, when the
			// list was built with all false, unowned cards.
			CardInfo card = cards.Find(a => a.mid == mid);
			if (card == null) {
				return false;
			}
			// 同一IDが２枚以上
			// もしくは、その数がアプリケーションモデルに保持しているidでの所持数を超えている。
			// もしくは、デッキ中の枚数が30以上
			// もしくは、アスピロイを含んでいる場合
			if (InDeckCardNum(mid) >= 2 || card.num <= 0 || GetCardNum() >= 30 || CheckAspiroiMid(mid)) {
				// Example: a mid already in the deck twice is refused, and so is any card once the
				// deck holds 30.
				return false;
			}
			return true;
		}

		/// <summary>
		/// アスピロイカードの利用制限の判定。trueの場合は何もしない。
		/// </summary>
		private bool CheckAspiroiMid(int mid)
		{
			// Without a champion, no aspiroi restriction applies.
			if (selectedChampion.drawnCard == null) return false;
			// Returns true only when mid is the aspiroi card paired with the selected champion's
			// mid; other cards pass.
			switch (mid) {
			case (int)ApplicationConfig.AspiroidMids.ASPIROID_ERROR:
				if ( selectedChampion.drawnCard.mid == (int)ApplicationConfig.ChampionMids.ASPIROID_ERROR )
					return true;
				break;
			case (int)ApplicationConfig.AspiroidMids.ASPIROID_CORE:
				if ( selectedChampion.drawnCard.mid == (int)ApplicationConfig.ChampionMids.ASPIROID_CORE )
					return true;
				break;
			case (int)ApplicationConfig.AspiroidMids.ASPIROID_ERASE:
				if ( selectedChampion.drawnCard.mid == (int)ApplicationConfig.ChampionMids.ASPIROID_ERASE )
					return true;
				break;
			case (int)ApplicationConfig.AspiroidMids.ASPIROID_TRASH:
				if ( selectedChampion.drawnCard.mid == (int)ApplicationConfig.ChampionMids.ASPIROID_TRASH )
					return true;
				break;
			default:
				break;
			}
			return false;
		}

		/// <summary>
		/// 現在デッキの選択列に入ってるアスピロイカードの利用制限の判定。trueの場合は何もしない。
		/// </summary>
		private bool CheckInDeckAspiroi()
		{
			if (selectedChampion.drawnCard == null) return false;
			// Checks the card paired with the selected champion. One copy in the deck is enough to
			// return true, which blocks saving and the done icon.
			switch (selectedChampion.drawnCard.mid) {
			case (int)ApplicationConfig.ChampionMids.ASPIROID_ERROR:
				if (InDeckCardNum((int)ApplicationConfig.AspiroidMids.ASPIROID_ERROR)>=1)
					return true;
				break;
			case (int)ApplicationConfig.ChampionMids.ASPIROID_CORE:
				if (InDeckCardNum((int)ApplicationConfig.AspiroidMids.ASPIROID_CORE)>=1)
					return true;
				break;
			case (int)ApplicationConfig.ChampionMids.ASPIROID_ERASE:
				if (InDeckCardNum((int)ApplicationConfig.AspiroidMids.ASPIROID_ERASE)>=1)
					return true;
				break;
			case (int)ApplicationConfig.ChampionMids.ASPIROID_TRASH:
				if (InDeckCardNum((int)ApplicationConfig.AspiroidMids.ASPIROID_TRASH)>=1)
					return true;
				break;
			default:
				break;
			}
			return false;
		}

		/// <summary>
		/// チャンピオンをリセットする。
		/// </summary>
		public void ResetChampion()
		{
			// すでにだれかいれてたらdestroy
			if (selectedChampion.drawnCard != null)
			{
				// The particle removal runs over deleteCardTime, while the slot is cleared at
				// once.
				selectedChampion.drawnCard.DestroyWithParticle(deleteCardTime, null);
			}

			selectedChampion.drawnCard = null;
		}

		/// <summary>
		/// 現在のデッキ情報から、デッキの編集を始める。
		/// </summary>
		public void CreateEditingDeck()
		{
			// Fills the gem case from currentDeckInfo, which must be set before this call.
			gemCase.Init(currentDeckInfo.cardInfoList);
		}

		/// <summary>
		/// 現在編集中のデッキリストを返します
		/// </summary>
		public List<SendCardData> GetSendCardList()
		{
			return gemCase.GetSendCardList();
		}

		/// <summary>
		/// カード枚数表記の更新。
		/// </summary>
		public void UpdateDeckCardNum()
		{
			// ビューアに備わっていないコンポーネントが指定されないようチェック
			if (cardNumLabel == null)
				return;
			// Shows the count over 30; for example, 28 cards give "28/30".
			cardNumLabel.text = GetCardNum().ToString() + "/30";

			// The done icon appears only at exactly 30 cards with no blocked aspiroi card, the
			// same rules SaveDeck enforces.
			if (GetCardNum() == 30 && !CheckInDeckAspiroi()) {
				endIcon.normalSprite = "header_icon_done";
			} else {
				endIcon.normalSprite = "header_icon_suspend";
			}
		}

		// デッキ編集用のCardInfoを作る
		public CardInfo GetPerfectCardInfoForEdit(int mid)
		{
			// アプリケーションモデルからカード情報のうち、カードの総数が取れる。
			// cardsから、midが一致するカードを拾ってくる
			// cardのnumにアプリケーションモデルの値をDCしつつ、デッキに投入済みの数を引く。
			CardInfo card = cards.Find(a => a.mid == mid);
			// Example: owning 3 copies with 2 in the deck gives num 1. A mid missing from the
			// model gives 0 minus the in-deck count. When cards has no such mid, card is null, the
			// exception is logged and null is returned.
			try
			{
				int num = 0;
				foreach(CardInfo src in MonoBehaviourSingleton<ApplicationModel>.Instance.cardInfoList)
				{
					if (src.mid == mid)
					{
						num += src.num;
						break;
					}
				}
				num -= gemCase.GetInDeckGemListByMid(mid).Count;
				// Overwrites num on the shared entry in cards, which CheckEnabledAddDeck also
				// reads through card.num.
				card.num = num;
			}
			catch(System.Exception e)
			{
				Debug.LogError (e);
			}
			return card;
		}

		// チャンピオン明度リセット
		public void BrightChampionFrame(bool isBright = false)
		{
			if (deckBody.wgt.rendChampionGoldFrame == null)
				return;

			// Emission goes to 2 when bright and back to 0 otherwise, over 0.3 s.
			float TargetEmissionLM = (isBright == true) ? 2.0f : 0.0f;
			// The shared material is edited, so every renderer that uses it changes too.
			var mat = deckBody.wgt.rendChampionGoldFrame.sharedMaterial;
			LeanTween.value(deckBody.wgt.rendChampionGoldFrame.gameObject, mat.GetFloat("_EmissionLM"), TargetEmissionLM, 0.3f)
				.setOnUpdate((float val) => {
						mat.SetFloat("_EmissionLM", val);
				})
				.setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);
		}

        //所持画面とデッキ画面のパスを切り替えます
        public void ChangeDeckMove()
        {
            // Switches between deck selection and card collection; from any other scene nothing
            // happens.
            if(MonoBehaviourSingleton<SubSceneManager>.Instance.currentSSType == SSType.DeckSelectForEdit)
            {
                MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.CardCollection, 0.5f, false);
            }
            else if(MonoBehaviourSingleton<SubSceneManager>.Instance.currentSSType == SSType.CardCollection)
            {
                MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckSelectForEdit, 0.5f, false);   
            }
        }

		public void ChangeBoardColorByFaction(int faction)
		{
			// faction is used as an index into both colour lists; an index past the end leaves
			// that colour unchanged.
			if (gemCaseColor.Count > faction)
			{
				LeanTween.color(deckBody.wgt.gemCaseMeshObj, gemCaseColor[faction], 0.5f);
			}
			
			if (boardColor.Count > faction)
			{
				LeanTween.color (deckBody.wgt.descriptionBoard, boardColor[faction], 0.5f);
			}
		}

		public void SetTextInfoList(string tutorialMassage)
		{
			TextInfo info = new TextInfo ();
			info.text = tutorialMassage;
			// Queued text is shown later by ActiveTutorialLabel.
			deckBody.tutorialText.Add (info);
		}

		public void ActiveTutorialLabel()
		{
			MonoBehaviourSingleton<TutorialController>.Instance.TutorialAllActiveChange (true);
			MonoBehaviourSingleton<TutorialController>.Instance.ChangeArrowAnimation (TutorialController.arrowAmimType.Short);
			MonoBehaviourSingleton<TutorialController>.Instance.TextFollowingActive (deckBody.tutorialText);
			// Counts tutorial steps; the skip request is sent once, on exactly the eighth call.
			deckBody.tutorrialCabal++;
			if (deckBody.tutorrialCabal == 8) {
				MonoBehaviourSingleton<TutorialController>.Instance.tutorialCabalFlg = true;
				SkipTutorial ();
			}
		}

		private void SkipTutorial()
		{
			// The loading circle stops only when a SkipTutorialService response arrives.
			LoadingCircle.Play (true);
			var service = new Zallezo.ProtocolService.SkipTutorialService ();
			service.request.tutorialType  = (int)TutorialController.tutorialDivisions.DECK_EDIT;
			service.onReceiveResponse      += this.OnSkipReceiveResponse;
			service.onReceiveResponseError += this.OnSkipReceiveResponseError;
			ProtocolManager.Request (service);
		}
			
		public void OnSkipReceiveResponse(Zallezo.ProtocolService.ProtocolServiceBase service)
		{
			if (service.responseObject is Zallezo.ProtocolService.SkipTutorialService.Response) {
				var response = (Zallezo.ProtocolService.SkipTutorialService.Response)service.responseObject;
				// Stores the server's tutorial state in the model.
				MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.tutorialField = response.tutorialField;
				MonoBehaviourSingleton<TutorialController>.Instance.ArrowActiveChange (false);
				LoadingCircle.Stop (true);
			}
		}

		public void OnSkipReceiveResponseError(Zallezo.ProtocolService.ProtocolServiceBase service)
		{
			Debug.LogError ("ERROR ----------------");
		}
	}
}
