/*
 * Shows a detail view of the deck editor's currently selected card and decides which action
 * buttons it offers. Awake resolves the shared DeckEditor and then assigns cardInfo; that setter
 * picks one content panel from the card's spell type. It then sets the add, remove, unlock and
 * change buttons from the previous sub-scene, the copies owned, the copies in the deck and the
 * deck size. Add, remove and close hand control back through SubSceneManager. The view button puts
 * the 3D card into a focus mode, which the next close press undoes before the scene can be left.
 * Opening the scene also sends a request that clears the card's new flag locally once the server
 * answers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Zallezo;
using Zallezo.ProtocolService;

namespace Zallezo
{
public class DeckCardDetailSubScene : SubScene
{
		private CardDetail3D cardDetail;
		private CardInfo _cardInfo;
		private DeckEditor deckEditor;

		/// <summary>
		/// Filled in Awake with the view, add and remove buttons.
		/// </summary>
		private List<UIRect> rects;

		/// <summary>
		/// Champion entry whose mid matches the current card, found by the cardInfo setter; it
		/// stays null when no entry matches, and OnAddClick checks for that before replacing the
		/// deck's champion.
		/// </summary>
		private ChampionInfo championcard;

		public UIRect viewBtn;
		public UIRect addBtn;
		public UIRect removeBtn;
		public UIRect aspiroiChangeBtn;
		public UIRect unlockBtn;
		public UIRect trialBtn;

		public UILabel NotOpen;    	
		public UISprite itemIcon;   
		public UILabel itemLabel;   
		public UILabel elevateCostLabel;

		public UIWidget bg;
		public UIPanel viewHeaderButton;

		/// <summary>
		/// Set when the scene starts leaving, so a second close press cannot call
		/// BackToPreviousScene again.
		/// </summary>
		private bool isClickClose;

		/// <summary>
		/// Creature camera: turned on in Awake and off in OnDestroy, with its clear flags switched
		/// between SolidColor and Depth as focus mode is entered and left.
		/// </summary>
		private Camera cCam;

		public CardDetailPanel cardDetailPanel;
		public DeckCardDetailContent championDetailContent;
		public DeckCardDetailContent creatureDetailContent;
		public DeckCardDetailContent cardDetailContent;


		/// <summary>
		/// Reads deckEditor.currentSelectdCard, so deckEditor and the selected card must be set
		/// before this is assigned. Later blocks overwrite the add and remove states set by earlier
		/// ones, so the order of the checks decides what finally shows.
		/// </summary>
		public CardInfo cardInfo
		{
				get{
						return _cardInfo;
				}
				set{
						_cardInfo = value;

						// Find returns null when no champion has this mid, which is the normal
						// case for non-champion cards.
						ChampionInfo championInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.championInfoList.Find(x => x.mid == _cardInfo.mid);
	                    
	                    championcard = championInfo;

						CardType cardType = (CardType)_cardInfo.spellType;

						if(cardType == CardType.Champion)
						{
							championDetailContent.gameObject.SetActive(true);
							championDetailContent.championCardInfo = value;
						}
						else if(cardType == CardType.Creature)
						{
							creatureDetailContent.gameObject.SetActive(true);
							creatureDetailContent.cardInfo = value;
						}
						else
						{
							cardDetailContent.gameObject.SetActive(true);
							cardDetailContent.cardInfo = value;
						}

						// spellType 5 is the value DeckChooseAspiroiSubScene.Refresh forces onto
						// every champion card it lists, so cards reached from that list always get
						// the view button.
						viewBtn.gameObject.SetActive(_cardInfo.spellType == 1 || _cardInfo.spellType == 5);
						
						// isCardOnDetail tells whether the selected card is already in the deck
						// being edited; true favours the remove button and false the add button.
						bool isOnDetail = deckEditor.currentSelectdCard.GetComponent<DeckCardBehavior>().isCardOnDetail;

						// If the selected card is the deck's own champion, neither add nor remove
						// is offered.
						if(deckEditor.champion != null && MonoBehaviourSingleton<SubSceneManager>.Instance.currentSSType != SSType.DeckChooseAspiroi)
						{
								if(deckEditor.champion.mid == _cardInfo.mid)
								{
										addBtn.gameObject.SetActive(false);
										removeBtn.gameObject.SetActive(false);
								}
								else
								{
										addBtn.gameObject.SetActive(!isOnDetail);
										removeBtn.gameObject.SetActive(isOnDetail);
								}
						}

						// Coming straight from champion selection, add means choosing this
						// champion, so remove is hidden; the branches below can still change both.
						if(MonoBehaviourSingleton<SubSceneManager>.Instance.previousSSType == SSType.DeckChooseAspiroi)
						{
								addBtn.gameObject.SetActive(true);
								removeBtn.gameObject.SetActive(false);
						}

						// アスピロイ系のコントロール
						if(cardType == CardType.Champion)
						{
							// A champion with enable_flag 2 reached from champion selection cannot
							// be chosen yet: add and remove are hidden and the unlock button, item
							// count and cost label are shown instead.
							if(championcard.enable_flag == 2 && MonoBehaviourSingleton<SubSceneManager>.Instance.previousSSType == SSType.DeckChooseAspiroi)
							{
								championDetailContent.notOpenLabel.gameObject.SetActive(true);
								championDetailContent.flavorLabel.gameObject.SetActive(false);
								addBtn.gameObject.SetActive(false);
								removeBtn.gameObject.SetActive(false);
								NotOpen.gameObject.SetActive(true);
								unlockBtn.gameObject.SetActive(true);
								itemIcon.gameObject.SetActive(true);
								itemLabel.text = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemNum(6).ToString();
								InitElevateCostLabel();
							}
							else if(MonoBehaviourSingleton<SubSceneManager>.Instance.previousSSType == SSType.DeckEdit)
							{
								aspiroiChangeBtn.gameObject.SetActive(true);
								championDetailContent.notOpenLabel.gameObject.SetActive(false);
								championDetailContent.flavorLabel.gameObject.SetActive(true);
							}
							else
							{
								championDetailContent.notOpenLabel.gameObject.SetActive(false);
								championDetailContent.flavorLabel.gameObject.SetActive(true);
							}
						}
						else
						{
							// With no copies owned, remove shows only if the card is both counted
							// in the deck and on the detail. For example, num 0, InDeckCardNum 2
							// and isOnDetail true leaves only remove visible.
							if(_cardInfo.num == 0)
							{
									addBtn.gameObject.SetActive(false);
									removeBtn.gameObject.SetActive(true);

									if(deckEditor.InDeckCardNum(_cardInfo.mid) == 0)
									{
											removeBtn.gameObject.SetActive(false);
									}

									if(isOnDetail == false)
									{
											removeBtn.gameObject.SetActive(false);
									}
							}

							// Owned copies offer add, or remove when the card is already on the
							// detail.
							if(_cardInfo.num > 0)
							{
									addBtn.gameObject.SetActive(true);
									removeBtn.gameObject.SetActive(false);

									if(isOnDetail == true)
									{
											addBtn.gameObject.SetActive(false);
											removeBtn.gameObject.SetActive(true);
									}
							}

							// A 30-card deck blocks add. For example, num 3, 30 cards and
							// isOnDetail false leaves both buttons hidden.
							if(deckEditor.GetCardNum() == 30)
							{
									addBtn.gameObject.SetActive(false);
									removeBtn.gameObject.SetActive(true);

									if(isOnDetail == false)
									{
											removeBtn.gameObject.SetActive(false);
									}
							}
						}
						//カードルジンから遷移してきた時は、Add、Removeボタンは非表示
						if(MonoBehaviourSingleton<SubSceneManager>.Instance.previousSSType == SSType.CardCollection)
						{
								addBtn.gameObject.SetActive(false);
								removeBtn.gameObject.SetActive(false);

						}


						CardInfo masterCardInfo = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetCard(value.mid);
				}
		}

		/// <summary>
		/// Order matters: deckEditor is resolved before cardInfo is assigned, because the setter
		/// reads deckEditor. cardInfo is set before ShowEditer, Init and CardNewFlagClear, which
		/// all use it.
		/// </summary>
		public override void Awake()
		{
				base.Awake();
				rects = new List<UIRect>();
				deckEditor = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.deckEditor;
				cardDetail = deckEditor.cardDetail3D;

				cardInfo = deckEditor.currentSelectdCard.cardInfo;
				cardDetailPanel.ShowEditer(cardInfo);

				cardDetail.gameObject.SetActive(true);
				cardDetail.Init(cardInfo);

				rects.Add(viewBtn);
				rects.Add(addBtn);
				rects.Add(removeBtn);

				cCam = MonoBehaviourSingleton<CameraManager>.Instance.cameraCreature;
				cCam.gameObject.SetActive(true);
				// Default bloom is the non-focus state; OnViewClick switches to ModelView bloom
				// after entering focus mode.
				MonoBehaviourSingleton<CameraManager>.Instance.ChangeBloom(CameraManager.BloomType.Default);
				isClickClose = false;

				CardNewFlagClear();
		}
		/// <summary>
		/// Sends the editor back to champion selection for the deck's current faction. Champion
		/// faction values 1 to 5 map to FactionType. Both 2 and 3 map to War, and any other value
		/// leaves None. changeAspiroi tells DeckChooseAspiroiSubScene.Start to apply the cover for
		/// currentFaction once and then clear the flag.
		/// </summary>
		public void OnClickAspiroiChange()
		{
				// Search state is cleared so the champion list is not filtered by an earlier card
				// search.
				deckEditor.searchCondition.Clear();
				deckEditor.Searchflg = false;

				FactionType faction = FactionType.None;
				if(deckEditor.champion.faction == 1)
				{
						faction = FactionType.Order;
				}
				else if(deckEditor.champion.faction == 2)
				{
						faction = FactionType.War;
				}
				else if(deckEditor.champion.faction == 3)
				{
						faction = FactionType.War;
				}
				else if(deckEditor.champion.faction == 4)
				{
						faction = FactionType.Wild;
				}
				else if(deckEditor.champion.faction == 5)
				{
						faction = FactionType.Neutral;
				}
				deckEditor.currentFaction = faction;

				List<ChampionInfo> _listChampion = MonoBehaviourSingleton<ApplicationModel>.Instance.championInfoList;
				deckEditor.changeAspiroi = true;
				deckEditor.ResetChampion();
				MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckChooseAspiroi, 0.5f, false);
		}
		/// <summary>
		/// At tutorial stage 4 the arrow is pointed at the unlock button and two tutorial texts are
		/// queued before the label is shown.
		/// </summary>
		public override void Start()
		{
				base.Start();
				if(deckEditor.deckBody.tutorrialCabal == 4)
				{
						MonoBehaviourSingleton<TutorialController>.Instance.SetArrowTarget(unlockBtn.gameObject, unlockBtn.gameObject.transform.position, false);
						MonoBehaviourSingleton<TutorialController>.Instance.ChangeArrowAnimation(TutorialController.arrowAmimType.Short);
						deckEditor.SetTextInfoList(ClientTextDefs.CABAL_Tutorial_Text4_1);
						deckEditor.SetTextInfoList(ClientTextDefs.CABAL_Tutorial_Text4_2);
						deckEditor.ActiveTutorialLabel();
				}
		}
		
		/// <summary>
		/// Fills the "{price}" placeholder with the price of the sell item whose objectType is 6
		/// and whose objectId is the champion's mid. Replace rewrites the label text, so once
		/// filled the placeholder is gone. When no item matches, the placeholder text stays as it
		/// is.
		/// </summary>
		void InitElevateCostLabel()
		{
				List<SellItemInfo> items = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSellItemList();
				SellItemInfo item = items.Find(a => a.objectType == 6 && a.objectId == championcard.mid);
				if (item != null)
				{
						elevateCostLabel.text = elevateCostLabel.text.Replace("{price}", item.price);
				}
		}

		/// <summary>
		/// During the deck editor tutorial only the elevate-complete path, which passes true, can
		/// close. In focus mode the first press only leaves focus mode and returns; a later press
		/// leaves the scene.
		/// </summary>
		public void OnCloseClick(bool OnCompleteElevateFlg = false)
		{
				if(MonoBehaviourSingleton<ApplicationModel>.Instance.deckEditorTutorial && !OnCompleteElevateFlg )
				{
						return;
				}

				if(!isClickClose)
				{
						if(cardDetail.focusMode)
						{
								// Reverses what OnViewClick set: header hidden, 3D background
								// hidden, bg depth back from 16 to -1, and background sprite alpha
								// from 0.7 to 0.
								cCam.clearFlags = CameraClearFlags.Depth;
								viewHeaderButton.alpha = 0.0f;
								cardDetail.bgVisible = false;
								MonoBehaviourSingleton<CameraManager>.Instance.MoveToDeckCardDetail(true);
								cardDetail.focusMode = false;
								bg.depth = -1;
								MonoBehaviourSingleton<CameraManager>.Instance.ResetCreatureCamera(false);

								cardDetailPanel.wgt.BGSprite.alpha = 0.0f;
								return;
						}

						isClickClose = true;
						cardDetail.gameObject.SetActive(false);

						MonoBehaviourSingleton<SubSceneManager>.Instance.BackToPreviousScene();
				}
		}

		/// <summary>
		/// Ignored in focus mode. Coming from champion selection, this champion becomes the deck's
		/// champion, leaves the grid and seeds a new deck from its championMid before switching to
		/// DeckEdit. Otherwise the card is added to the deck and the previous scene returns.
		/// </summary>
		public void OnAddClick()
		{
				if(!cardDetail.focusMode)
				{

					// アスピロイ選択直下の遷移では、既存のカードを上書きする
					if(MonoBehaviourSingleton<SubSceneManager>.Instance.currentSSType == SSType.DeckCardDetail 
					   && MonoBehaviourSingleton<SubSceneManager>.Instance.previousSSType == SSType.DeckChooseAspiroi)
					{
						if(championcard == null)
						{
							Debug.LogError("championID not found ");
						}
						else
						{
							deckEditor.SetChampionCard(deckEditor.currentSelectdCard);
							deckEditor.gridPage.RemoveFunc(deckEditor.currentSelectdCard);
							deckEditor.SetNewDeck(championcard.championMid);
							InputMask.enabled = true;
							MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckEdit, 0.5f, false);
						}
					}
					else //通常の場合
					{
						deckEditor.AddDrawCardToEdit(deckEditor.currentSelectdCard);
						MonoBehaviourSingleton<SubSceneManager>.Instance.BackToPreviousScene();
					}
						
				}
		}

		/// <summary>
		/// Ignored in focus mode; removes the selected card from the deck and returns to the
		/// previous scene.
		/// </summary>
		public void OnRemoveClick()
		{
				if(!cardDetail.focusMode)
				{
						deckEditor.RemoveCardFromEdit(deckEditor.currentSelectdCard);
						MonoBehaviourSingleton<SubSceneManager>.Instance.BackToPreviousScene();
				}
		}


		/// <summary>
		/// Hides the 3D card while the elevate dialog is open; the dialog calls back
		/// OnCancelElevate to restore it or OnCompleteElevate to close. In the tutorial the arrow
		/// is hidden and the dialog is told it runs as part of the tutorial.
		/// </summary>
		public void OnNotOpenCardClick()
		{
				cardDetail.gameObject.SetActive(false);
				bool isTutorial = false;
				if(MonoBehaviourSingleton<ApplicationModel>.Instance.deckEditorTutorial)
				{
						MonoBehaviourSingleton<TutorialController>.Instance.ArrowActiveChange(false);
						isTutorial = true;
				}
				DialogElevateAspiroi.Create(championcard.mid, OnCompleteElevate, OnCancelElevate, isTutorial);
		}

		public void OnCancelElevate()
		{
				gameObject.SetActive(true);
				cardDetail.gameObject.SetActive(true);
		}

		/// <summary>
		/// Marks champion selection for refresh, so its Refresh can rebuild the list and pick up
		/// changed enable flags. It then closes with true, so the tutorial guard in OnCloseClick
		/// does not block it.
		/// </summary>
		void OnCompleteElevate()
		{
				MonoBehaviourSingleton<SubSceneManager>.Instance.AddRefresh(SSType.DeckChooseAspiroi);
				OnCloseClick(true);
		}

		/// <summary>
		/// Blocked during the tutorial and ignored when already in focus mode. Camera, background
		/// and panel alpha change at once, while the header, solid clear, model-viewer lighting and
		/// ModelView bloom are applied by a call delayed 0.5 s.
		/// </summary>
		public void OnViewClick()
		{
				if(MonoBehaviourSingleton<ApplicationModel>.Instance.deckEditorTutorial)
				{
						return;
				}

				if(!cardDetail.focusMode)
				{
						cardDetail.focusMode = true;
						bg.depth = 16;
						MonoBehaviourSingleton<CameraManager>.Instance.MoveToDeckCardDetail(false);
						MonoBehaviourSingleton<CameraManager>.Instance.ResetCreatureCamera();
						cardDetail.bgVisible = true;
						cardDetailPanel.wgt.BGSprite.alpha = 0.7f;

						System.Action action = () =>
						{
								viewHeaderButton.alpha = 1.0f;
								cCam.clearFlags = CameraClearFlags.SolidColor;
								LightManager.ChangeToModelViewerSetting();
								LightManager.ToggleUnuseLightsInModelViewer(false);
								MonoBehaviourSingleton<CameraManager>.Instance.ChangeBloom(CameraManager.BloomType.ModelView);
						};

						LeanTween.delayedCall(0.5f, action);
				}
		}
		
		/// <summary>
		/// Turns off the creature camera and 3D card that Awake turned on.
		/// </summary>
		void OnDestroy()
		{
			cCam.gameObject.SetActive(false);
			cardDetail.gameObject.SetActive(false);
		}
		
		/// <summary>
		/// Asks the server about this card's mid. On success every local cardInfoList entry with
		/// that mid gets newFlag 0, and an error is only logged.
		/// </summary>
		public void CardNewFlagClear()
		{
			CardDetailService cardService = new CardDetailService();
			cardService.onReceiveResponse += OnReceiveResponse;
			cardService.onReceiveResponseError += OnReceiveResponseError;
			cardService.request.mid = cardInfo.mid;
			ProtocolManager.Request(cardService);
		}

		//CardDetailリクエスト終了時処理
		public void OnReceiveResponse (ProtocolServiceBase service)
		{
			if (service.responseObject is CardDetailService.Response)
			{
				// Entries are matched by the mid of the master-data card fetched here.
				CardInfo masterCard = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetCard(cardInfo.mid, 0);

				List<CardInfo> cardInfolist = MonoBehaviourSingleton<ApplicationModel>.Instance.cardInfoList;
				foreach (CardInfo item in cardInfolist)
				{
					if (item.mid == masterCard.mid)
					{
						item.newFlag = 0;
					}
				}
			}	
		}

		//CardDetailリクエスト終了時エラー処理
		public void OnReceiveResponseError (ProtocolServiceBase service)
		{
			//エラー発生時にゲーム進行に支障が無い場合は、ダイアログを表示せずログに留める
			Debug.Log("OnReceiveResponseError : CardNewFlagClear", 0, 1);
		}
}
}
