/*
 * Runs the deck-editing screen by wiring this sub-scene's buttons, labels and card events into a
 * shared DeckEditor taken from the SubSceneManager's main widgets. Start hands the UI references
 * to the editor, subscribes to static grid, gem-case and faction events, and opens a short click
 * lockout. StartUI rebuilds the deck after a battle-type scene and drives tutorial steps. Releases
 * on collection-grid cards add them to the deck, releases on deck cards remove them, and holds
 * open the card detail sub-scene. Two gate flags space out grid and deck clicks, isHold swallows
 * the release that ends a hold, and OnDestroy removes the static subscriptions.
 */
#region

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#endregion

namespace Zallezo
{
    public class DeckEditSubScene : SubScene
    {
        #region Variables

        /// <summary>
        /// Fetched in both Start and StartUI and used by every handler; OnDestroy checks it for
        /// null before unsubscribing from the champion card.
        /// </summary>
        private DeckEditor deckEditor;
        /// <summary>
        /// Read by OnDragDeckCard: a card may act only while its z is below zBorder - 0.02, which
        /// is below -0.0045 with the default 0.0155.
        /// </summary>
        public float zBorder = 0.0155f;
        /// <summary>
        /// These two gates start open, but Start closes both for half a second through
        /// WaitClickDnG, and each is reopened only by its own coroutine.
        /// </summary>
        private bool nextDeckClick = true;
        private bool nextGridClick = true;


        public UIButton leftButton;
        public UIButton rightButton;
        public UISprite offSearchBtn;
        public UISprite onSearchBtn;
        public UILabel cardNumLabel;
        public GLStandardButton endIcon;
        
        /// <summary>
        /// Set by any Hold event and cleared 0.5 s later in OnHoldDeckCard, so the Release that
        /// ends a hold does not also add, remove or swap a card.
        /// </summary>
        private bool isHold = false;
        private bool isHoldWait = true;
        /// <summary>
        /// Pointer position recorded on a Press in the deck detail. The following Release counts
        /// only if the pointer's x is strictly within 60 pixels of it, either way.
        /// </summary>
        private Vector3 pressField = new Vector3();
        #endregion

        #region Properties

        /// <summary>
        /// Both properties read through deckEditor, so they work only after Start or StartUI has
        /// assigned it.
        /// </summary>
        public CollectionCards _collection {
            get {
                return deckEditor.collectionGrid;
            }
        }

        public DeckRotateGrid gridPage {
            get {
                return _collection.gridPage;
            }
        }
        #endregion

        #region Start / Update / Destroy

        public override void Start()
        {
            base.Start();

            deckEditor = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.deckEditor;
			deckEditor.gameObject.SetActive(true);
            deckEditor.leftButton = leftButton;
            deckEditor.rightButton = rightButton;

            // The search button pair mirrors Searchflg: the "on" sprite shows while a search is
            // active. BringToForeground repeats this.
            if(deckEditor.Searchflg)
            {
                offSearchBtn.gameObject.SetActive(false);
                onSearchBtn.gameObject.SetActive(true);
            }
            else
            {
                offSearchBtn.gameObject.SetActive(true);
                onSearchBtn.gameObject.SetActive(false);
            }

            deckEditor.ChangeCollection();
            // These are static events, so the subscriptions outlive this instance unless OnDestroy
            // removes them; it removes all three.
            DeckFactionCase.onMoveComplete += OnFactionMoveComplete;
            DeckRotateGrid.cardEvent += OnCardEventRotateGrid;
				GemCaseVelvet.cardEvent += OnCardEventDeckDetail;


            deckEditor.collectionGrid.FilterFaction(deckEditor.currentFaction, true);

            deckEditor.cardNumLabel = cardNumLabel;
            deckEditor.endIcon = endIcon;
            deckEditor.UpdateDeckCardNum();

            /// keep double click action
            WaitClickDnG(.5f, .5f);
        }
        /// <summary>
        /// Fetches deckEditor itself rather than relying on Start having run first.
        /// </summary>
        public override void StartUI()
        {
            base.StartUI();
            deckEditor = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.deckEditor;

            // Returning from a practice battle, tutorial, duel or normal match rebuilds the edited
            // deck from currentDeckCard.
            if(MonoBehaviourSingleton<SubSceneManager>.Instance.previousSSType == SSType.PracticeBattle ||
                MonoBehaviourSingleton<SubSceneManager>.Instance.previousSSType == SSType.Tutorial || 
                MonoBehaviourSingleton<SubSceneManager>.Instance.previousSSType == SSType.Duel ||
                MonoBehaviourSingleton<SubSceneManager>.Instance.previousSSType == SSType.NormalMatch)
            {
                deckEditor.SetDeckByDrawnDeck(deckEditor.currentDeckCard);
            }
            
            // The component is added only when it is missing, so entering the scene again does not
            // stack behaviours on the champion card.
            if (deckEditor.selectedChampion.drawnCard.gameObject.GetComponent<DeckCardBehavior>() == null)
                deckEditor.selectedChampion.drawnCard.gameObject.AddComponent<DeckCardBehavior>();
                
            deckEditor.selectedChampion.drawnCard.drawnCardEvent += OnCardEventChampion;

            // The gem case becomes visible after a 0.5 s delay.
            LeanTween.delayedCall(.5f, () => {
                deckEditor.gemCase.gameObject.SetVisible(true);
            });

            // The faction cover is applied for the current faction unless the previous scene was
            // DeckMenu.
            if(MonoBehaviourSingleton<SubSceneManager>.Instance.previousSSType != SSType.DeckMenu)
            {
                deckEditor.CoverControl(true, deckEditor.currentFaction);
     
            }
            // Tutorial step 2 points the arrow at the champion card and queues two texts. Step 6
            // points it at the end icon.
            if(deckEditor.deckBody.tutorrialCabal == 2)
            {
                MonoBehaviourSingleton<TutorialController>.Instance.SetArrowTarget(deckEditor.selectedChampion.drawnCard.gameObject, 
                                                                                    deckEditor.selectedChampion.drawnCard.transform.position);
                deckEditor.SetTextInfoList(ClientTextDefs.CABAL_Tutorial_Text2_1);
                deckEditor.SetTextInfoList(ClientTextDefs.CABAL_Tutorial_Text2_2);
                deckEditor.ActiveTutorialLabel();
            }
            else if(deckEditor.deckBody.tutorrialCabal == 6)
            {
                MonoBehaviourSingleton<TutorialController>.Instance.SetArrowTarget(endIcon.gameObject, endIcon.transform.position,true,true);
                deckEditor.ActiveTutorialLabel();
            }
            
        }
        /// <summary>
        /// The champion filter is added only when the faction case reports it has finished moving
        /// in with isShow true.
        /// </summary>
        public void OnFactionMoveComplete(bool isShow)
        {
            if (isShow)
                _collection.AddExtraFilter(FilterChampion);
        }

        void OnDestroy()
        {
            DeckRotateGrid.cardEvent -= OnCardEventRotateGrid;
				GemCaseVelvet.cardEvent -= OnCardEventDeckDetail;
            DeckFactionCase.onMoveComplete -= OnFactionMoveComplete;
            if (deckEditor != null && deckEditor.selectedChampion.drawnCard != null)
                deckEditor.selectedChampion.drawnCard.drawnCardEvent -= OnCardEventChampion;
        }

        #endregion

        #region DNG Action

        /// <summary>
        /// d and g are the lockout times in seconds for deck clicks and grid clicks. Both flags
        /// close at once and each reopens after its own time. For example, (.7, .2) after a grid
        /// add blocks deck clicks for 0.7 s and grid clicks for 0.2 s.
        /// </summary>
        private void WaitClickDnG(float d, float g)
        {
            nextDeckClick = false;
            nextGridClick = false;
            StopCoroutine("CoWaitDeckClick");
            StopCoroutine("CoWaitGridClick");
            StartCoroutine(CoWaitDeckClick(d));
            StartCoroutine(CoWaitGridClick(g));
        }

        IEnumerator CoWaitDeckClick(float wait = .2f)
        {
            yield return new WaitForSeconds(wait);
            nextDeckClick = true;
        }

        IEnumerator CoWaitGridClick(float wait = .2f)
        {
            yield return new WaitForSeconds(wait);
            nextGridClick = true;
        }

        /// <summary>
        /// Ignored during the deck-editor tutorial. A Hold opens the card detail. A Release that
        /// passes both checks below adds the card to the deck.
        /// </summary>
        void OnCardEventRotateGrid(object sender, DrawnCardEventArgs e)
        {
            if(MonoBehaviourSingleton<ApplicationModel>.Instance.deckEditorTutorial==true)
            {
                return;
            }

            DrawnCard cd = e.data as DrawnCard;


            if(e.type == DrawnCardEventType.Hold)
            {
                isHold = true;
                OnHoldDeckCard(cd);
            }

            // This check runs before the nextGridClick gate, so a card that CheckEnabledAddDeck
            // rejects shakes on release even during a lockout. It tweens sideways from the origin
            // using gemShekeParams and nothing is added.
            if (!deckEditor.CheckEnabledAddDeck(cd.mid) && e.type == DrawnCardEventType.Release)
            {
                var gemBody = deckEditor.gemShekeParams;
                LeanTween.moveLocal(cd.gameObject, new Vector3(gemBody.shakeRenge, 0, 0), gemBody.duration)
                              .setEase(gemBody.curve)
                              .setFrom(new Vector3(0, 0, 0));
                              return;
            }

            DeckCardBehavior dnd = cd.GetComponent<DeckCardBehavior>();
            // Only a Release with the grid gate open and no hold in progress counts. It locks deck
            // clicks for 0.7 s and grid clicks for 0.2 s, adds the card, then calls MoveTobefore.
            if (e.type == DrawnCardEventType.Release && nextGridClick)
            {
                if(!isHold)
                {
                    WaitClickDnG(.7f, .2f);
                    CardGridOnTarget(cd);
						dnd.MoveTobefore();
                }
                return;
            }
        }

        /// <summary>
        /// Refreshes the search button pair from Searchflg before the base call and the editor's
        /// foreground handling.
        /// </summary>
        public override void BringToForeground()
        {
            if(deckEditor.Searchflg)
            {
                offSearchBtn.gameObject.SetActive(false);
                onSearchBtn.gameObject.SetActive(true);
            }
            else
            {
                offSearchBtn.gameObject.SetActive(true);
                onSearchBtn.gameObject.SetActive(false);
            }

            base.BringToForeground();
            deckEditor.OnForeground();
        }

        /// <summary>
        /// During the tutorial, back works only at step 7, where it also hides the arrow. Search
        /// state is cleared before the editor's done handling runs.
        /// </summary>
        public void OnClickBack()
        {
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.deckEditorTutorial)
			{
				if(deckEditor.deckBody.tutorrialCabal != 7)
				{
					return;
				}
				
				MonoBehaviourSingleton<TutorialController>.Instance.ArrowActiveChange(false);
			}
            
            deckEditor.Searchflg = false;
            deckEditor.searchCondition.Clear();
            deckEditor.onClickDoneButton();
        }

        /// <summary>
        /// No tutorial check here; ChampionOnTaget applies its own step gate.
        /// </summary>
        void OnCardEventChampion(object sender, DrawnCardEventArgs e)
        {
            DrawnCard cd = e.data as DrawnCard;

            if(e.type == DrawnCardEventType.Release && !isHold)
            {
                ChampionOnTaget(cd);
            }
            else if(e.type == DrawnCardEventType.Hold)
            {
                isHold = true;
                OnHoldDeckCard(cd);
            }
        }

        /// <summary>
        /// Ignored during the tutorial. A Press records the pointer. A Release with the deck gate
        /// open, no hold, and horizontal movement under 60 pixels locks deck clicks for 0.2 s and
        /// grid clicks for 0.7 s, then removes the card.
        /// </summary>
        void OnCardEventDeckDetail(object sender, DrawnCardEventArgs e)
        {
            if (MonoBehaviourSingleton<ApplicationModel>.Instance.deckEditorTutorial)
			{
				return;
			}
            DrawnCard cd = e.data as DrawnCard;
            DeckCardBehavior dnd = cd.GetComponent<DeckCardBehavior>();
            
            if(e.type == DrawnCardEventType.Press)
            {
                pressField = Vector3.zero;
                pressField = Input.mousePosition;
            }
            
            if (e.type == DrawnCardEventType.Release && nextDeckClick)
            {
                if(!isHold)
                {
                    if(Input.mousePosition.x > (pressField - Vector3.right * 60f).x  
                    && Input.mousePosition.x < (pressField + Vector3.right * 60f).x)
                    {
                        WaitClickDnG(.2f, .7f);
                        dnd.MoveTobefore();
                        CardDeckOnTarget(cd);
                    }
                }
            }
            else if(e.type == DrawnCardEventType.Hold)
            {
                isHold = true;
                OnHoldDeckCard(cd);
            }
        }

        #endregion

        #region Delegate Methods

        /// <summary>
        /// Disables Aspiroi cards from appearing in the collection
        /// </summary>
        bool FilterChampion(CardInfo card)
        {
            //this is here to fix a possible null reference error for the isEquals check (done by some cards)
            if (deckEditor.selectedChampion.drawnCard == null)
                return true;

            // Hides every collection card whose mid equals the selected champion's mid; all other
            // cards pass.
            return card.mid != deckEditor.selectedChampion.drawnCard.cardInfo.mid;
        }

        void OnDragDeckCard(DrawnCard dc)
        {
            dc.OnDrag();
            DeckCardBehavior dcb = dc.GetComponent<DeckCardBehavior>();
            // Recomputed on each drag from the card's current depth against zBorder.
            dcb.isCanAction = (dc.transform.position.z < zBorder -.02f);
        }
        

        /// <summary>
        /// Stores the card as currentSelectdCard, plays the click sound and clears its newFlag. It
        /// then switches to DeckCardDetail after 0.5 s. At the same moment the delayed call clears
        /// isHold and refreshes the card's grid cell.
        /// </summary>
        void OnHoldDeckCard(DrawnCard dc)
        {
            /// click sound

            deckEditor.currentSelectdCard = dc;

            SoundManager sound = MonoBehaviourSingleton<SoundManager>.Instance;
            sound.PlaySE(SePattern.GLA07_Deck_Click, SePlayType.Once);

            dc.cardInfo.newFlag = 0;

            LeanTween.delayedCall(0.5f, () => {
                isHold = false;
                gridPage.gridInfo.UpdateCellByCard(dc.cardInfo);
            });

            MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckCardDetail, .5f, true);
        }

        void ChampionOnTaget(DrawnCard dc)
        {
            // In the tutorial, tapping the champion works only at step 3, where it also hides the
            // arrow.
            if(MonoBehaviourSingleton<ApplicationModel>.Instance.deckEditorTutorial==true)
			{
                if(deckEditor.deckBody.tutorrialCabal != 3)
                {
                    return;
                }
                MonoBehaviourSingleton<TutorialController>.Instance.ArrowActiveChange(false);
            }
            
            // Clears search, sets the current faction from the champion's faction, flags
            // changeAspiroi and resets the champion before opening champion selection after 0.5 s.
            deckEditor.searchCondition.Clear();
            deckEditor.Searchflg = false;
            FactionType faction = FactionType.None;
            faction = (FactionType)deckEditor.champion.faction;
            deckEditor.currentFaction = faction;
            deckEditor.changeAspiroi = true;

            deckEditor.ResetChampion();

            MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckChooseAspiroi,
                                                                            delay: .5f);

           
        }

        void CardGridOnTarget(DrawnCard dc)
        {
            // Cards with spellType 5 are never added from the grid.
            if (dc.spellType == 5)
                return;

            DeckCardBehavior dcb = dc.GetComponent<DeckCardBehavior>();


            // If the add fails, the card is sent back with MoveTobefore. The count label is
            // refreshed either way.
            if (deckEditor.AddDrawCardToEdit(dc))
            {
            }
            else
            {
                dcb.MoveTobefore();
            }

            deckEditor.UpdateDeckCardNum();
        }

        /// <summary>
        /// Removes the tapped deck card and refreshes the count.
        /// </summary>
        void CardDeckOnTarget(DrawnCard dc)
        {
            deckEditor.RemoveCardFromEdit(dc);
            deckEditor.UpdateDeckCardNum();
        }

        #endregion

        #region add Button Method
        /// <summary>
        /// This button and the three after it do nothing while the deck-editor tutorial is active.
        /// </summary>
        public void OnClickLeft()
        {
			if(MonoBehaviourSingleton<ApplicationModel>.Instance.deckEditorTutorial==true) 
			{
				return;
			}
            deckEditor.onClickLeft();
        }


        public void OnClickRight()
        {
			if(MonoBehaviourSingleton<ApplicationModel>.Instance.deckEditorTutorial==true) 
			{
				return;
			}
            deckEditor.onClickRight();
        }
        public void OnClickSearch()
        {
			if(MonoBehaviourSingleton<ApplicationModel>.Instance.deckEditorTutorial==true)
			{
				return;
			}
            deckEditor.OnClickSearch();
        }
        /// <summary>
        /// Opens DeckMenu after 0.5 s; StartUI skips the faction cover when coming back from there.
        /// </summary>
        public void OnClickMenu()
        {
			if(MonoBehaviourSingleton<ApplicationModel>.Instance.deckEditorTutorial==true)
			{
				return;
			}
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckMenu, delay: .5f);
        }
        #endregion
    }
}
