/*
 * Runs the champion-selection step of deck building. Start takes over the shared DeckEditor's
 * arrow buttons and applies a pending champion change. Refresh fills the collection with one card
 * per champion, filtered by currentFaction. Static faction and card events are subscribed in Start
 * and removed in OnDestroy. Clicking an enabled champion makes it the deck's champion and moves to
 * DeckEdit, while holding opens DeckCardDetail. pauseEvent and actionWait gate input, and tutorial
 * stages restrict which cards and gestures respond.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo
{
public class DeckChooseAspiroiSubScene : SubScene
{
	private DeckEditor deckEditor;

	/// <summary>
	/// Set true once a champion has been chosen; after that every faction, arrow, back and card
	/// handler returns early.
	/// </summary>
	private bool pauseEvent = false;
	/// <summary>
	/// Starts true, so card clicks are ignored until nextClickWait clears it 0.8 s after Start or
	/// after each arrow press.
	/// </summary>
	private bool actionWait = true;
	
	public UIButton leftButton;
	public UIButton rightButton;

	private List<ChampionInfo> _listChampion;


	public override void Start()
	{
			base.Start();
			deckEditor = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.deckEditor;
			deckEditor.leftButton = leftButton;
			deckEditor.rightButton = rightButton;
			// changeAspiroi is set by DeckCardDetailSubScene.OnClickAspiroiChange; it is cleared
			// right after use, so the cover is applied only on that one entry.
			if(deckEditor.changeAspiroi)
			{
					deckEditor.CoverControl(true, deckEditor.currentFaction, true);
					deckEditor.changeAspiroi = false;
			}

			Refresh();

			// Static events: they must be removed in OnDestroy, or the handlers stay subscribed
			// after this scene is gone.
			DeckFactionCase.onClickFaction += OnClickFaction;
			DeckRotateGrid.cardEvent += OnCardEvent;

			StartCoroutine(nextClickWait());

			tutorialDialog();
	}

	[ContextMenu("Refresh")]
	public override void Refresh()
	{
			_listChampion = MonoBehaviourSingleton<ApplicationModel>.Instance.championInfoList;

			List<CardInfo> cardInfoList = new List<CardInfo>();
			for(int i = 0; i < _listChampion.Count; i++)
			{
					int mid = _listChampion[i].mid;
					CardInfo cardInfo = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetCard(mid);

					//全カードリストを使っている関係上、スペルタイプを強制的に変更しています。
					cardInfo.spellType = 5;

					cardInfo.enableFlag = _listChampion[i].enable_flag;
					cardInfoList.Add(cardInfo);
			}

			deckEditor.ChangeCollection(cardInfoList);

			OnClickFaction(deckEditor.currentFaction, true);

			tutorialDialog();
	}
	
	void OnDestroy()
	{
			DeckFactionCase.onClickFaction -= OnClickFaction;
			DeckRotateGrid.cardEvent -= OnCardEvent;
	}

	/// <summary>
	/// Stage 3 looks for the champion whose championMid is 10002 and points the arrow at grid cell
	/// 1. If that champion's enable_flag is 2, it shows text 3; otherwise it jumps the stage to 5
	/// and shows text 5_1. Stage 5 shows the same arrow and text 5_1.
	/// </summary>
	public void tutorialDialog()
	{
		if(deckEditor.deckBody.tutorrialCabal == 3)
		{
				ChampionInfo championInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.championInfoList.Find(x => x.championMid == 10002);

				if(championInfo != null)
				{
						MonoBehaviourSingleton<TutorialController>.Instance.SetArrowTarget(deckEditor.gridPage.cells[1].gameObject,deckEditor.gridPage.cells[1].gameObject.transform.position, false);

						if(championInfo.enable_flag == 2)
						{
								deckEditor.SetTextInfoList(ClientTextDefs.CABAL_Tutorial_Text3);
								deckEditor.ActiveTutorialLabel();
						}
						else
						{
								deckEditor.deckBody.tutorrialCabal = 5;
								deckEditor.SetTextInfoList(ClientTextDefs.CABAL_Tutorial_Text5_1);
								deckEditor.ActiveTutorialLabel();
						}
				}
		}
		else if(deckEditor.deckBody.tutorrialCabal == 5)
		{
				MonoBehaviourSingleton<TutorialController>.Instance.SetArrowTarget(deckEditor.gridPage.cells[1].gameObject,deckEditor.gridPage.cells[1].gameObject.transform.position, false);
				deckEditor.SetTextInfoList(ClientTextDefs.CABAL_Tutorial_Text5_1);
				deckEditor.ActiveTutorialLabel();
		}

	}
	
	/// <summary>
	/// Event-handler form: faction clicks from DeckFactionCase never force the filter.
	/// </summary>
	void OnClickFaction(FactionType type)
	{
		OnClickFaction(type, false);
	}

	void OnClickFaction(FactionType type, bool isForce = false)
	{
		if(pauseEvent)
			return;

			deckEditor.collectionGrid.FilterFaction(type, isForce);
	}

	/// <summary>
	/// Blocked during the tutorial and after a champion is chosen; flushes the gem case and hides
	/// the grid before going back to deck selection.
	/// </summary>
	public void OnClickBack()
	{
			if(MonoBehaviourSingleton<ApplicationModel>.Instance.deckEditorTutorial)
			{
					return;
			}

			if(pauseEvent)
				return;

			deckEditor.gemCase.Flush();
			deckEditor.collectionGrid.Show(false);
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckSelectForEdit, 0.5f, false);
	}

	/// <summary>
	/// Turns the grid, then ignores card clicks for another 0.8 s.
	/// </summary>
	public void OnClickLeft()
	{
			if(pauseEvent)
					return;

			deckEditor.onClickLeft();
			actionWait = true;
			StartCoroutine(nextClickWait());
	}

	public void OnClickRight()
	{
			if(pauseEvent)
					return;

			deckEditor.onClickRight();
			actionWait = true;
			StartCoroutine(nextClickWait());
	}

	/// <summary>
	/// In the tutorial only the card with mid 10002 responds. A click at stage 4 opens the detail
	/// instead, a click at stage 6 selects the champion, and clicks at other stages do nothing. A
	/// hold works only at stage 4. Outside the tutorial, a click selects and a hold opens the
	/// detail.
	/// </summary>
	void OnCardEvent(object sender, DrawnCardEventArgs e)
	{
			if(pauseEvent)
				return;

			DrawnCard drawnCard = e.data is DrawnCard? e.data as DrawnCard : null;


			if(MonoBehaviourSingleton<ApplicationModel>.Instance.deckEditorTutorial && drawnCard.cardInfo.mid != 10002)
			{
					return;
			}

			if(e.type == Zallezo.DrawnCardEventType.Click)
			{
					if(MonoBehaviourSingleton<ApplicationModel>.Instance.deckEditorTutorial)
					{
							if(deckEditor.deckBody.tutorrialCabal == 4)
							{
									MonoBehaviourSingleton<TutorialController>.Instance.ArrowActiveChange(false);
									OnHoldCard(drawnCard);
									return;
							}

							if(deckEditor.deckBody.tutorrialCabal == 6)
							{
									MonoBehaviourSingleton<TutorialController>.Instance.ArrowActiveChange(false);
							}
							else
							{
									return;
							}
					}

					OnDragCardToMirror(drawnCard);
			}
			else if(e.type == DrawnCardEventType.Hold)
			{
					if(MonoBehaviourSingleton<ApplicationModel>.Instance.deckEditorTutorial)
					{
							if(deckEditor.deckBody.tutorrialCabal == 4)
							{
									MonoBehaviourSingleton<TutorialController>.Instance.ArrowActiveChange(false);
							}
							else
							{
									return;
							}
					}

					OnHoldCard(drawnCard);
			}

	}

	void OnClickCard(DrawnCard dc)
	{
		deckEditor.currentSelectdCard = dc;
		MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLA07_Deck_Click);
		MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckCardDetail, 0.5f, true);
	}

	/// <summary>
	/// Champions whose enableFlag is not 1 only shake from 0 to shakeRenge along x. Otherwise input
	/// is locked, the champion is set and removed from the grid, and a new deck is seeded from its
	/// championMid. After 0.5 s the deck is marked edited and DeckEdit opens.
	/// </summary>
	void OnDragCardToMirror(DrawnCard dc)
	{
			if(actionWait)	
				return;

			if(dc.cardInfo.enableFlag != 1)
			{
				DeckBody.GemShakeParams shake = deckEditor.gemShekeParams;
				LeanTween.moveLocal(dc.gameObject, new Vector3(shake.shakeRenge, 0, 0), shake.duration).setEase(shake.curve).setFrom(new Vector3(0,0,0));
				return;
			}

			actionWait = true;
			pauseEvent = true;

			ChampionInfo championCard = _listChampion.Find(x => x.mid == dc.cardInfo.mid);
			deckEditor.SetChampionCard(dc);
			deckEditor.gridPage.RemoveFunc(dc);
			dc.GetComponent<DeckCardBehavior>().isCanAction = false;
			if(championCard == null)
			{
					Debug.LogError("championID not found ");
					return;
			}
			{
					deckEditor.SetNewDeck(championCard.championMid);
			}


			System.Action callBack = () =>
			{
	            deckEditor._isEdited = true;
				MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckEdit, 0.5f, false);
			};
			LeanTween.delayedCall(0.5f, callBack);
			deckEditor.BrightChampionFrame(false);
	}

	/// <summary>
	/// Clears actionWait after 0.8 s; each arrow press starts another one.
	/// </summary>
	IEnumerator nextClickWait()
	{
			yield return new WaitForSeconds(0.8f);
			actionWait = false;
	}
	
	/// <summary>
	/// Drags the card and allows it to act only while CheckOnMirror reports its position as over
	/// the mirror.
	/// </summary>
	void OnDragCard(DrawnCard dc)
	{
			dc.OnDrag();

			DeckCardBehavior b = dc.GetComponent<DeckCardBehavior>();
			b.isCanAction = deckEditor.CheckOnMirror(dc.transform.position);
	}

	/// <summary>
	/// Only enableFlag 0 is refused here, so locked champions with other flags can still open the
	/// detail, where the unlock button appears.
	/// </summary>
	void OnHoldCard(DrawnCard dc)
	{
			if(dc.enableFlag == 0)
			{
					return;
			}

			deckEditor.currentSelectdCard = dc;
			MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLA07_Deck_Click);
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckCardDetail,0.5f,true);
	}

	/// <summary>
	/// Opens the card detail after a 0.5 s delay, with the same steps as OnHoldCard but without its
	/// flag check.
	/// </summary>
	IEnumerator pressGoCardDetail(DrawnCard dc)
	{
			yield return new WaitForSeconds(0.5f);
			deckEditor.currentSelectdCard = dc;
			MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLA07_Deck_Click);
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckCardDetail,0.5f,true);
	}
}
}
