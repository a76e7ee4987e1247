/*
 * Runs the pack purchase screen: Init keeps the store's pack sell items, and ToggleState fills
 * packListPanel with one entry per series or with the quantity options of the chosen series,
 * depending on state. Pack clicks move from series to quantity and, at quantity, start a store
 * purchase whose response opens the bought packs through the shop animation controller. Back steps
 * from quantity to series or leaves for the shop screen. The state setter records the outgoing
 * state, which JumpState reads to tell a skip on entry from a skip on the way back.
 */
using UnityEngine;
using Zallezo.ProtocolService;

namespace Zallezo
{
    using System.Collections.Generic;


    /// <summary>
    /// Pack purchase screen; same series then quantity flow as the owned-pack screen, but over
    /// store sell items.
    /// </summary>
    public class ChoosePackSubScene : SubScene
    {
        /// <summary>
        /// None marks a screen that is being left, and it is also the value _pre_state holds before
        /// any assignment.
        /// </summary>
        public enum State
        {
            None,
            SelectSeries,
            SelectNum,
        }

        public PackListPanel packListPanel;
        private List<SellItemInfo> sellItemList;
        private ShopAnimationController shopcontroll;

        private SellItemInfo selectedSellItem;

        /// <summary>
        /// Initialised through the field, not the setter, so _pre_state stays None until the first
        /// change; JumpState relies on that to recognise the first pass.
        /// </summary>
        private State _state = State.SelectSeries;
        private State state
        {
            get { return this._state; }
            // Every assignment, even of the same value, overwrites _pre_state with the outgoing
            // state.
            set { 
                this._pre_state = this._state;
                this._state = value; 
            }
        } 
        private State _pre_state;

        private bool isClickBack = false;

        public override void Init()
        {
            // Back is ignored for the first 0.7 s after Init.
            LeanTween.delayedCall(0.7f, () =>
            {
                this.isClickBack = true;
            });
            shopcontroll = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.shop.GetComponent<ShopAnimationController>();
            packListPanel.act_onSelectPack = OnClickPack;
            // Only sell items whose objectType is 2 are offered.
            sellItemList = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSellItemList().FindAll((SellItemInfo a) =>
                {
                    return a.objectType == 2;
                });
            // Must run after sellItemList is filled; with a single series it goes straight to the
            // quantity list.
            ToggleState();
            base.Init();
            shopcontroll.PlaySelect();
        }

        public override void StartUI()
        {
            base.StartUI();
        }

        public void OnReceiveResponse(Zallezo.ProtocolService.ProtocolServiceBase service)
        {
            if(service.responseObject is BuyItemService.Response)
            {
                var res = service.responseObject as BuyItemService.Response;
                if(res.result != 0)
                {
                    return;
                }
                // Opens packs only after a successful purchase that returned at least one item.
                if(res.itemInfoList.Count <= 0)
                {
                    return;
                }
                // Opens the quantity from the sell item chosen at purchase, so selectedSellItem
                // must stay unchanged until the response.
                shopcontroll.OpenPack(this.selectedSellItem.objectId, this.selectedSellItem.objectNum);
            }
        }

        public void OnReceiveResponseError(Zallezo.ProtocolService.ProtocolServiceBase service)
        {
            LoadingCircle.Stop(true);
            Debug.Log("OnReceiveResponseError");
        }

        private void ToggleState()
        {
            if(state == State.SelectSeries)
            {
                int count = 0;
                // This local list shadows the field and keeps only the first sell item seen for
                // each objectId, so the series list shows one entry per series.
                var sellItemList = new List<SellItemInfo>();
                foreach(SellItemInfo si in this.sellItemList)
                {
                    if(sellItemList.Exists(a => a.objectId == si.objectId))
                    {
                        continue;
                    }
                    sellItemList.Add(si);
                    count++;
                }
                // count equals the number of distinct objectIds, so 1 means a single series.
                if(count == 1)
                {
                    // Example: on entry _pre_state is None, so JumpState opens the quantity list;
                    // after Back from that list _pre_state is SelectNum, so the same single series
                    // makes JumpState leave for the shop.
                    JumpState();
                }
                else
                {
                    // Also reached when no items matched, in which case the panel gets an empty
                    // list.
                    this.packListPanel.CreateList(sellItemList);
                    this.packListPanel.visType = CardPackBase.VisualType.SeriesOfSell;
                    this.packListPanel.SetInformationVisible(false, selectedSellItem);
                }
            }
            else if(state == State.SelectNum)
            {
                // Without a chosen item the panel is left as it was.
                if(selectedSellItem == null)
                {
                    return;
                }
                // Collects all sell items sharing the chosen objectId; these are the quantity
                // options for that series.
                var sellItemList = this.sellItemList.FindAll(a => a.objectId == this.selectedSellItem.objectId);
                // Lists quantity options in ascending objectNum, for example 1, 5, 10.
                sellItemList.Sort((a,b) => {
                    return a.objectNum - b.objectNum;
                });
                this.packListPanel.CreateList(sellItemList);
                this.packListPanel.visType = CardPackBase.VisualType.NumOfSell;
                this.packListPanel.SetInformationVisible(true, this.selectedSellItem);
            }
        }

        /// <summary>
        /// Decides where a single-series screen goes from the state before the last assignment:
        /// None means first entry, so the only series is selected; any other value means the user
        /// came back, so the selection is cleared and the screen returns to the shop.
        /// </summary>
        private void JumpState()
        {
            switch(this._pre_state)
            {
                case State.None:
                    this.state = State.SelectNum;
                    // Any item of the single series would do here, because ToggleState lists the
                    // quantity options by its objectId.
                    this.selectedSellItem = this.sellItemList[0];
                    this.ToggleState();
                    break;
                default:
                    this.state = State.None;
                    this.selectedSellItem = null;
                    // Leaving by a jump plays the same no-select animation as Back from the series
                    // list.
                    this.shopcontroll.PlaySelectNo();
                    this.ChangeSubScene(SSType.Shop);
                    break;
            }
        }

        public void OnClickInfo()
        {
            DialogShopInfo.Create();
        }

        public void OnClickBack()
        {
            // カード演出最初に画面跳ね返り対策
            if(!isClickBack)
            {
                return;
            }
            switch(state)
            {
                case State.SelectSeries:
                    this.shopcontroll.PlaySelectNo();
                    MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.Shop);
                    break;
                case State.SelectNum:
                    // Re-running ToggleState may leave the screen at once when there is only one
                    // series, through JumpState.
                    state = State.SelectSeries;
                    ToggleState();
                    break;
            }
        }

        public void OnClickPack(CardPackBase pack)
        {
            // Stored before the switch, so in SelectNum it is the exact sell item, series and
            // quantity, that BuyPackInMarket sends and OnReceiveResponse later reads.
            selectedSellItem = pack.sellItemInfo;
            switch(state)
            {
                case State.SelectSeries:
                    state = State.SelectNum;
                    ToggleState();
                    break;
                case State.SelectNum:
                    this.BuyPackInMarket();
                    break;
            }
        }

        private void BuyPackInMarket()
        {
            // OnCancelBuy stops the loading circle started here.
            LoadingCircle.Play(true);
            // Store callbacks are static, so the last screen to buy owns them.
            StoreManager.onCompleteBuy = OnReceiveResponse;
            StoreManager.onCancelBuy = OnCancelBuy;
            MonoBehaviourSingleton<StoreManager>.Instance.BuyItem(this.selectedSellItem);
        }
        
        public void OnCancelBuy()
        {
            LoadingCircle.Stop(true);
        }
    }
}
