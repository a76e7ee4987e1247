/*
 * Lets the player choose packs to open in two steps. First comes a series, taken from the model's
 * items of type 2. Then comes a count, taken from packNumDefs, and the chosen item's id and count
 * go to the shop's ShopAnimationController. A small state machine drives the flow. The state
 * setter records the previous state, and JumpState reads it to decide where to go. It skips the
 * series step when only one series exists, and it leaves for the shop when backing into that
 * skipped step. The pack list panel reports clicks through OnClickPack.
 */
using UnityEngine;
using System.Collections.Generic;
using Zallezo.ProtocolService;

namespace Zallezo
{
    //-----------------------------------------------------------------------------
    public class ChooseOpenPackSubScene : SubScene
    {
        public enum State
        {
            None,
            SelectSeries,
            SelectNum,
        }

        public PackListPanel packListPanel;
        private List<ItemInfo> itemList;
        private ShopAnimationController shopcontroll;

        private ItemInfo selectedItem;
        /// <summary>
        /// Candidate pack counts for the count step, set in the inspector. Entries larger than the
        /// selected item's num are dropped.
        /// </summary>
        [SerializeField]
        private int[] packNumDefs;

        /// <summary>
        /// Starts at SelectSeries while _pre_state holds its default None. That None is what makes
        /// JumpState pick the first item on a single-series start.
        /// </summary>
        private State _state = State.SelectSeries;
        private State state
        {
            get { return this._state; }
            // Copies the old value on every assignment, even when it is unchanged. For example,
            // OnClickBack from SelectNum leaves _pre_state at SelectNum.
            set
            {
                this._pre_state = this._state;
                this._state = value; 
            }
        }
        private State _pre_state;


        public override void Init()
        {
            // Only items whose type is 2 are kept. The panel callback is hooked before ToggleState
            // builds the first list.
            itemList = MonoBehaviourSingleton<ApplicationModel>.Instance.itemInfoList.FindAll((ItemInfo a) =>
                {
                    return a.type == 2;
                });
            shopcontroll = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.shop.GetComponent<ShopAnimationController>();
            packListPanel.act_onSelectPack = OnClickPack;
            ToggleState();
            base.Init();
        }

        public void OnReceiveResponse(Zallezo.ProtocolService.ProtocolServiceBase service)
        {
        }

        /// <summary>
        /// Closes the current dialog and only logs the error.
        /// </summary>
        public void OnReceiveResponseError(Zallezo.ProtocolService.ProtocolServiceBase service)
        {
            MonoBehaviourSingleton<DialogManager>.Instance.Complete();
            Debug.Log("OnReceiveResponseError");
        }

        private void ToggleState()
        {
            if(state == State.SelectSeries)
            {
                // Keeps the first item for each id, so duplicates of a series show once.
                var seriesItemsList = new List<ItemInfo>();
                foreach(ItemInfo info in this.itemList)
                {
                    if(seriesItemsList.Exists(a => a.id == info.id))
                    {
                        continue;
                    }
                    seriesItemsList.Add(info);
                }
                // With one distinct id, the series screen is skipped. On a fresh start, JumpState
                // moves to SelectNum. After backing out of SelectNum, it returns to the shop
                // instead.
                if(seriesItemsList.Count == 1)
                {
                    this.JumpState();
                }
                else
                {
                    this.packListPanel.CreateList(seriesItemsList);
                    packListPanel.visType = CardPackBase.VisualType.SeriesOfItem;
                    packListPanel.SetInformationVisible(false, selectedItem);
                }
            }
            else if(state == State.SelectNum)
            {
                if(selectedItem == null)
                {
                    return;
                }
                // This local list shadows the itemList field.
                var itemList = new List<ItemInfo>();
                foreach(int num in this.packNumDefs)
                {
                    // For example, with packNumDefs {1, 5, 10} and selectedItem.num 7, only
                    // entries 1 and 5 are offered.
                    if (num > selectedItem.num ) { continue; }
                    // Each entry is a clone, so writing num does not change selectedItem.
                    var item = selectedItem.Clone();
                    item.num = num;
                    itemList.Add(item);
                }
                packListPanel.CreateList(itemList);
                packListPanel.visType = CardPackBase.VisualType.NumOfItem;
                packListPanel.SetInformationVisible(true, selectedItem);
            }
        }

        private void JumpState()
        {
            // _pre_state None only occurs before any transition, so that branch takes itemList[0].
            // Any other previous state means the user backed out, so the selection is cleared and
            // the shop opens.
            switch(this._pre_state)
            {
                case State.None:
                    this.state = State.SelectNum;
                    this.selectedItem = this.itemList[0];
                    this.ToggleState();
                    break;
                default:
                    this.state = State.None;
                    this.selectedItem = null;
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
            switch(state)
            {
                case State.SelectSeries:
                    MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.Shop);
                    break;
                case State.SelectNum:
                    state = State.SelectSeries;
                    ToggleState();
                    break;
            }
        }

        public void OnClickPack(CardPackBase pack)
        {
            // The clicked pack becomes the selection in either state. In SelectNum its num is the
            // chosen count, not the owned count.
            selectedItem = pack.itemInfo;
            switch(state)
            {
                case State.SelectSeries:
                    state = State.SelectNum;
                    ToggleState();
                    break;
                case State.SelectNum:
                    // Input is masked before the open request, and the mask is not lifted here.
                    InputMask.enabled = true;
                    shopcontroll.OpenPack(selectedItem.id, selectedItem.num);
                    break;
            }
        }
    }
}
