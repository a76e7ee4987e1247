/*
 * Shows a grid of cards for two flows: choosing cards in battle when scene is set, and opening
 * packs or picking a tutorial card in the shop when subScene is set. InitForShow resets state,
 * resolves each DrawCardInfo to master card data and has gridCard build the grid. InitEachCard
 * hooks each card to OnPress in the shop or OnMouseOnCard in battle. Clicks toggle dcids in
 * selectedDcidList up to selectNum, and OnClickConfirm turns them into targets for the battle UI.
 * Sideways drags from the floor or the cards scroll the grid, and pack opening flips cards until
 * all are open, then closes through the shop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo
{
    public class SelectCardPanel : MonoBehaviour
    {
        [HideInInspector]
        public BattleStage scene;

        public ShopGetGemSubScene subScene;

        /// <summary>
        /// Taken from the battle widgets in SetSceneWorker. It stays null in the shop, where
        /// SetPanelActive skips it.
        /// </summary>
        private UILabel message;

        private UIButton confirmBtn;

        /// <summary>
        /// Holds at most two points. OnDragItem adds the newest, compares it with the oldest, then
        /// drops the oldest.
        /// </summary>
        private List<Vector2> dragPoint;

        [HideInInspector]
        public List<DrawnCard> drawnList = new List<DrawnCard>();

        /// <summary>
        /// Number of picks OnClickConfirm requires exactly. Zero makes confirm simply close the
        /// panel.
        /// </summary>
        private int selectNum = 1;

        /// <summary>
        /// Dcids picked so far, in click order. InitForShow clears it through ClearList.
        /// </summary>
        private List<int> _selectedDcidList = new List<int>();
        public List<int> selectedDcidList {
            get {
                return _selectedDcidList;
            }
            set {
                _selectedDcidList = value;
            }
        }
        public GridCard gridCard;

        public Renderer cutoffBlackPlaneRend;
        public int displayNum = 5;

        /// <summary>
        /// Local position used for layout. Only y and z change, and x stays 0.06.
        /// </summary>
        private Vector3 cardPaneltransform = new Vector3(0.06f, 0f, 0f);

        /// <summary>
        /// Index into _dcInfoList for the next battle card. It relies on InitEachCard being called
        /// once per card in list order.
        /// </summary>
        private int initCount = 0;

        public List<CommonCard> commonCardList
        {
            get
            {
                return gridCard.commonCardList;
            }
        }

        /// <summary>
        /// List from the last InitForShow. InitEachCard reads it to apply each battle card's
        /// parameters.
        /// </summary>
        private List<DrawCardInfo> _dcInfoList;

        //ショッ用
        private CommonCard commonCard;
        /// <summary>
        /// Card currently highlighted during tutorial selection. StartSelect seeds it with the
        /// first card.
        /// </summary>
        private DrawnCard selectedDrawnCard;
        /// <summary>
        /// Counts shop cards set up by InitEachCard. InitForShow resets it.
        /// </summary>
        private int getCount = 0;
        /// <summary>
        /// Set by StartSelect and cleared by ClosePanel. While set, shop clicks move the highlight
        /// instead of opening cards.
        /// </summary>
        private bool eventFlag = false;

        GameObject _shopBody;
        /// <summary>
        /// Read lazily from the main sub scene's widgets. Setting it also writes back there, so
        /// both refer to the same object.
        /// </summary>
        GameObject shopBody
        {
            get
            {
                if (_shopBody == null)
                {
                    _shopBody = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.shop;
                }
                return _shopBody;
            }
            set
            {
                _shopBody = value;
                MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.shop = _shopBody;
            }
        }
        ShopAnimationController _animController;
        /// <summary>
        /// Fetched from shopBody on first use.
        /// </summary>
        ShopAnimationController animController
        {
            get
            {
                if (_animController == null)
                {
                    _animController = shopBody.GetComponent<ShopAnimationController>();
                }
                return _animController;
            }
            set
            {
                _animController = value;
            }
        }

        /// <summary>
        /// openPackFlag makes cards start turned over and lets clicks flip them. openPackEventFlag,
        /// set by StartShow, turns that click handling on. openCard counts flips.
        /// </summary>
        public bool openPackFlag = false;
        public bool openPackEventFlag = false;
        public int openCard = 0;
        //end

        private float closeBtnDelay = 0f;

        /// <summary>
        /// Floor drags and releases feed the grid scroll for this panel's lifetime. OnDestroy
        /// removes the same handlers.
        /// </summary>
        void Awake()
        {
            dragPoint = new List<Vector2>();            

            BoxFloorEvent.onDragFloor += new BoxFloorEvent.DragFloor(OnDragItem);
            BoxFloorEvent.onRelease += new BoxFloorEvent.ReleaseTouch(OnDragRelease);
        }

        /// <summary>
        /// バトルシーン用
        /// </summary>
        /// <param name="scene"></param>
        public void SetSceneWorker(BattleStage scene)
        {
            this.scene = scene;
            message = scene.widgets.selectMessage;
        }

        /// <summary>
        /// ショッ用
        /// </summary>
        /// <param name="subScene"></param>
        public void SetSubSceneWorker(ShopGetGemSubScene subScene)
        {
            this.subScene = subScene;
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        public void InitForShow(List<DrawCardInfo> dciList)
        {
            // Forces the lazy lookup now so OnPress can use _animController directly.
            _animController = animController;

            SetPanelActive(true);
            _dcInfoList = dciList;
            // Counters and lists are reset before gridCard.Init, because InitEachCard advances
            // initCount and fills drawnList while the grid is built.
            initCount = 0;
            getCount = 0;
            ClearList();
            selectNum = selectNum;
            List<CardInfo> cardList = new List<CardInfo>();
            foreach (DrawCardInfo dci in dciList)
            {
                // Each entry is resolved from master data by its mid. cardList keeps dciList's
                // order, which initCount relies on.
                CardInfo ci = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetCard(dci.mid);
                cardList.Add(ci);
            }
            gridCard.Init(cardList, InitEachCard);
        }
        /// <summary>
        /// チュートリアルによる限定カード表示の選択時
        /// </summary>
        public void StartSelect()
        {
            // Requires a non-empty drawnList, which only shop setup fills. The first card starts
            // highlighted.
            selectedDrawnCard = drawnList[0];
            selectedDrawnCard.isSelectParticle = true;
            eventFlag = true;
        }

        /// <summary>
        /// パック開封用（裏向きのカード表示）
        /// </summary>
        public void StartShow()
        {
            // Shows every grid card and enables click handling for pack opening.
            gridCard.SetVisibleAllCard(true);

            if (MonoBehaviourSingleton<CameraManager>.Instance != null)
            {
                MonoBehaviourSingleton<CameraManager>.Instance.ShowBlackWall(true, 1.2f, 0.5f, 0.4f);
            }
            openPackEventFlag = true;
        }
        /// <summary>
        /// サブウィジェットを表示
        /// ビーコン5以上対応
        /// もらえるが引かれる時
        /// </summary>
        public void ShowPanels(List<DrawCardInfo> dciList)
        {
            // Same as ShowPanel, but keeps the current selectNum.
            SetPanelActive(true);
            InitForShow(dciList);
            MonoBehaviourSingleton<CameraManager>.Instance.ShowBlackWall(true, 0.817f, 0.5f, 0.4f);
        }

        /// <summary>
        /// サブウィジェットを表示
        /// </summary>
        public void ShowPanel(List<DrawCardInfo> dciList, int selectNum = 1, bool isShowCloseBtn = true)
        {
            SetPanelActive(true);
            InitForShow(dciList);
            // Set after InitForShow, so it affects only later clicks and confirm.
            this.selectNum = selectNum;
            MonoBehaviourSingleton<CameraManager>.Instance.ShowBlackWall(true, 0.817f, 0.5f, 0.4f);
        }

        /// <summary>
        /// 各カード初期化処理
        /// </summary>
        /// <param name="t"></param>
        private void InitEachCard(Transform t)
        {
            #region ショッ用

            // Each shop card is hooked to OnPress. With openPackFlag it is turned to x 90 and y
            // 180, a y that OnPress treats as not yet opened.
            if (subScene != null)
            {
                commonCard = t.GetComponent<CommonCard>();
                if (commonCard.drawnCard != null)
                {
                    commonCard.drawnCard.drawnCardEvent += OnPress;
                    if (openPackFlag)
                    {
                        Vector3 angle = commonCard.drawnCard.transform.localEulerAngles;
                        angle.x = 90f;
                        angle.y = 180f;
                        commonCard.drawnCard.transform.localEulerAngles = angle;
                    }
                    drawnList.Add((DrawnCard)commonCard.drawnCard);
                }
                // A SelectCardBehavior is added only when none exists, so a card never gets a
                // second one.
                SelectCardBehavior behavior = commonCard.drawnCard.GetComponent<SelectCardBehavior>();
                if (behavior == null)
                {
                    behavior = commonCard.drawnCard.gameObject.AddComponent<SelectCardBehavior>();
                }
                getCount++;
            }
            #endregion

            #region バトル用
            //バトルじゃない場合は、返す
            if (scene == null)
            {
                return;
            }

            // Battle cards are hooked to OnMouseOnCard and given the matching _dcInfoList entry.
            // initCount advances for every card, with or without a drawnCard.
            commonCard = t.GetComponent<CommonCard>();
            if (commonCard.drawnCard != null)
            {
                commonCard.drawnCard.drawnCardEvent += OnMouseOnCard;
                commonCard.drawnCard.UpdateCardParam(_dcInfoList[initCount]);
            }
            SelectCardBehavior behaviorB = commonCard.drawnCard.GetComponent<SelectCardBehavior>();
            if (behaviorB == null)
            {
                behaviorB = commonCard.drawnCard.gameObject.AddComponent<SelectCardBehavior>();
            }
            initCount++;
            #endregion
        }

        /// <summary>
        /// カードのドラッグ中のイベント
        /// </summary>
        /// <param name="delta"></param>
        public void OnDragItem(Vector2 delta)
        {
            // The move from the older point to the newest is measured against screen up.
            // Vector2.Angle is unsigned, so any mostly sideways move lands between 45 and 135
            // degrees. The grid then shifts by the world distance over 1.3, so a move of 1.3 units
            // shifts it 1. Mostly vertical moves are ignored.
            dragPoint.Add(delta);
            if (dragPoint.Count < 2)
            {
                return;
            }
            float degree = Vector2.Angle(delta - dragPoint[0], Vector2.up);
            if (degree > 45 && degree < 135)
            {
                float distance = GameUtil.ScreenToWorldDistance(transform.position, dragPoint[0], delta);
                gridCard.transform.localPosition -= new Vector3(distance / 1.3f, 0, 0);
            }
            dragPoint.RemoveAt(0);
        }

        /// <summary>
        /// Clearing the points makes the next drag start fresh instead of measuring from the last
        /// point of the previous one.
        /// </summary>
        public void OnDragRelease()
        {
            dragPoint.Clear();
            gridCard.OnDragRelease();
        }

        /// <summary>
        /// DrawnCard3D701に対するイベント
        /// チュートリアルによる限定カードの選択中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnPress(System.Object sender, DrawnCardEventArgs e)
        {
            // Tutorial mode is checked first. While eventFlag is set, a click moves the highlight
            // to the clicked card and reports it to the shop sub scene.
            if (e.type == DrawnCardEventType.Click && eventFlag)
            {
                selectedDrawnCard.isSelectParticle = false;
                selectedDrawnCard = e.data as DrawnCard;
                selectedDrawnCard.isSelectParticle = true;
                subScene.OnPressCard(selectedDrawnCard);
            }
            else if (e.type == DrawnCardEventType.Click && openPackEventFlag)
            {
                DrawnCard dc = e.data as DrawnCard;
                if(openPackFlag)
                {
                    //カード等倍ロットし終わった時
                    Vector3 angle = dc.transform.localEulerAngles;
                    // A card whose y angle is already 0 has been flipped, so it is ignored and
                    // counted only once.
                    if (angle.y == 0f)
                    {
                        return;
                    }
                    GameObject preFabCard = dc.transform.parent.gameObject;
                    if (preFabCard == null)
                    {
                        return;
                    }
                    // Rarity 1 plays the common trigger with shake 1 and a 1.5 s close delay.
                    // Rarity 2 plays rare with shake 2 and 4.5 s. Any other value is treated as
                    // legendary with shake 3 and 4.5 s.
                    Animator cardAnimValueChange = preFabCard.GetComponent<Animator>();
                    if (cardAnimValueChange != null)
                    {
                        if (dc.rarity == 1)
                        {
                            MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLA07_Deck_Click, SePlayType.Once);
                            cardAnimValueChange.SetTrigger("Trg_Common");
                            _animController.VfxCameraShake(1);
                            closeBtnDelay = 1.5f;
                        }
                        else if (dc.rarity == 2)
                        {
                            MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLA16_Shop_RevealGem_Rare, SePlayType.Once);
                            cardAnimValueChange.SetTrigger("Trg_Rare");
                            _animController.VfxCameraShake(2);
                            closeBtnDelay = 4.5f;
                        }
                        else
                        {
                            MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLA16_Shop_RevealGem_Legendary, SePlayType.Once);
                            cardAnimValueChange.SetTrigger("Trg_Legendary");
                            _animController.VfxCameraShake(3);
                            closeBtnDelay = 4.5f;
                        }
                    }
                    // The flip happens even without an Animator, and it is this y of 0 that the
                    // check above reads next time.
                    angle.x = -90f;
                    angle.y = 0f;
                    dc.transform.localEulerAngles = angle;
                    openCard++;
                    // Once the opened count reaches the grid's card count, pack mode ends and the
                    // shop closes after the delay set by the last card. For example, a pack whose
                    // last card is rare closes 4.5 s after that click.
                    if (commonCardList.Count <= openCard)
                    {
                        openPackEventFlag = false;
                        openPackFlag = false;
                        openCard = 0;
                        LeanTween.delayedCall(closeBtnDelay, () =>
                        {
                            subScene.OnCloseBtn();
                        });
                    }
                }
            }
            else if (e.type == DrawnCardEventType.Drag)
            {
                // Card drags feed the same scroll logic as floor drags, using the current mouse
                // position.
                OnDragItem(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            }
            else if (e.type == DrawnCardEventType.Release)
            {
                OnDragRelease();
            }

        }

        public void OnMouseOnCard(System.Object sender, DrawnCardEventArgs e)
        {
            // Clicks count only while the battle stage is the current sub scene.
            if (e.type == DrawnCardEventType.Click && MonoBehaviourSingleton<SubSceneManager>.Instance.currentSSType == SSType.BattleStage)
            {
                DrawnCard dc = e.data as DrawnCard;

                // In mulligan, the card's IsSelected is read but not changed here. Other timings
                // toggle IsCardSelected themselves. In both, a pick is refused once selectNum
                // dcids are held, and an unpick removes the dcid.
                if (scene.bui.selectTiming == SelectTimingType.Mulligan)
                {
                    //マリガン
                    if (dc.IsSelected)
                    {
                        MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLB03_Gem_DeSelect, SePlayType.Once);
                        selectedDcidList.Remove(dc.dcid);
                    }
                    else
                    {
                        if (selectedDcidList.Count >= selectNum)
                        {
                            return;
                        }
                        MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLB02_Gem_Select, SePlayType.Once);
                        selectedDcidList.Add(dc.dcid);
                    }
                }
                else
                {
                    //マリガン以外
                    if (dc.IsCardSelected)
                    {
                        dc.IsCardSelected = false;
                        MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLB03_Gem_DeSelect, SePlayType.Once);
                        selectedDcidList.Remove(dc.dcid);
                    }
                    else
                    {
                        if (selectedDcidList.Count >= selectNum)
                        {
                            return;
                        }
                        dc.IsCardSelected = true;
                        MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLB02_Gem_Select, SePlayType.Once);
                        selectedDcidList.Add(dc.dcid);
                    }
                }
                return;
            }
            else if (e.type == DrawnCardEventType.Hold)
            {
                if (scene != null)
                {
                    // The event data is read as a DrawnCard3D to show its card info.
                    scene.ShowCardInfo((e.data as DrawnCard3D).cardInfo);
                }
            }
            else if (e.type == DrawnCardEventType.Drag)
            {
                OnDragItem(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            }
            else if (e.type == DrawnCardEventType.Release)
            {
                OnDragRelease();
            }
        }

        /// <summary>
        /// パネルを閉じたり表示したりする。同時にボタンも閉じたり表示したりする。
        /// </summary>
        /// <param name="b"></param>
        public void SetPanelActive(bool b)
        {
            // The grid is emptied and its scroll reset on every call, showing or hiding, so
            // InitForShow builds the grid only after calling this.
            if (scene != null)
            {
                scene.ToggleConfirmButton(b);
            }
            if (message != null)
            {
                message.gameObject.SetActive(b);
            }

            gridCard.EmptyGrid();
            gridCard.transform.localPosition = Vector3.zero;
            this.gameObject.SetActive(b);
        }

        /// <summary>
        /// selectedDcidList、scene.bui.targetInfoListにターゲット追加。
        /// </summary>
        public void OnClickConfirm()
        {
            // When selectNum is 0, confirm only closes. Otherwise it waits for exactly selectNum
            // picks: with 2 required, one pick is ignored.
            if (selectNum == 0)
            {
                ClosePanel();
                return;
            }
            if (selectedDcidList.Count != selectNum)
            {
                return;
            }
            // Each dcid becomes a target first. In the select phase the dcids also go to the
            // select worker, which completes through the battle UI.
            foreach (int dcid in selectedDcidList)
            {
                TargetInfo info = new TargetInfo(TargetBeingType.None, dcid);
                scene.bui.targetInfoList.Add(info);
            }

            if (scene.bui.selectTiming == SelectTimingType.SelectPhase)
            {
                scene.bui.selectWorker.CardSelectConfirm(selectedDcidList);
            }
            else
            {
                scene.bui.CardSelectConfirm();
            }
        }

        /// <summary>
        /// 選択パネルから閉じる
        /// </summary>
        public void ClosePanel()
        {
            // Destroys the shop cards with particles and removes the CommonCard components. It
            // then ends tutorial mode, hides the black wall and hides the panel.
            foreach (DrawnCard dc in drawnList)
            {
                dc.DestroyWithParticleShop(0.05f);
            }
            foreach (CommonCard cc in commonCardList)
            {
                Destroy(cc);
            }
            eventFlag = false;
            MonoBehaviourSingleton<CameraManager>.Instance.ShowBlackWall(false, 0.817f, 0.5f, 0.4f);
            SetPanelActive(false);
        }
        /// <summary>
        /// 選択パネルの大きさ変更
        /// </summary>
        public void SmallSelectCardPanel()
        {
            // Tweens to the small layout over 0.5 s. BigSelectCardPanel jumps to the big layout
            // without a tween.
            cardPaneltransform.y = 0.669f;
            cardPaneltransform.z = 1.05f;
            LeanTween.moveLocal(this.gameObject, cardPaneltransform, 0.5f).setEase(AnimCurves.InOut1);
        }

        public void BigSelectCardPanel()
        {
            cardPaneltransform.y = 0.736f;
            cardPaneltransform.z = 1.28f;
            this.gameObject.transform.localPosition = cardPaneltransform;
        }

        /// <summary>
        /// drawnList is cleared so shop setup does not keep cards from an earlier show.
        /// </summary>
        public void ClearList()
        {
            selectedDcidList.Clear();
            drawnList.Clear();
        }

        /// <summary>
        /// Delegates built from the same method compare equal, so these new instances remove the
        /// handlers added in Awake.
        /// </summary>
        public void OnDestroy()
        {
            BoxFloorEvent.onDragFloor -= new BoxFloorEvent.DragFloor(OnDragItem);
            BoxFloorEvent.onRelease -= new BoxFloorEvent.ReleaseTouch(OnDragRelease);
        }
    }
}
