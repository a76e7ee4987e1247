/*
 * Unlocks a champion either by spending a LadonHeart item or by buying one with money. Create
 * opens the dialog, stores the champion mid and both callbacks, then calls InitInfo, which reads
 * the held LadonHeart count and the matching sale item and leaves Confirm disabled. Choosing an
 * option sets useType and enables Confirm. Confirm then sends ReleaseChampionService or starts a
 * store purchase; on either success path a heartbeat is sent, and its reply runs onComplete and
 * closes the dialog. In tutorial mode an arrow points to the LadonHeart option and then to
 * Confirm, and the money and close buttons do nothing.
 */
using System;
using UnityEngine;
using Zallezo.ProtocolService;


namespace Zallezo
{
    public class DialogElevateAspiroi : DialogBase
    {
        [Serializable]
        public class Widgets
        {
            public UILabel ladonNumLabel;
            public UIWidget useLadonWidget;
            public UILabel priceLabel;
            public GLStandardButton confirmButton;
            public UISprite ladonBgSprite;
            public UISprite moneyBgSprite;
        }
        public Widgets wgt;
        public Color numZeroColor;

        private int championMid;
        private System.Action onComplete;
        private System.Action onCanceled;

        private int ladonNum;
        private SellItemInfo sellItem;
        private bool dialogTutorialFlg;

        public enum UseType
        {
            None,
            Ladon,
            Money
        }
        /// <summary>
        /// Starts as None, so Confirm does nothing until an option has been picked.
        /// </summary>
        private UseType useType;

        public static void Create(int championMid, System.Action onComplete, System.Action onCanceled, bool tutorialFlg = false)
        {
            DialogData data = new DialogData()
            {
                type = DialogType.DialogElevateAspiroi
            };

            // This is a direct cast, unlike the as-casts in the other dialogs, so it throws if the
            // opened dialog is of another type.
            DialogElevateAspiroi dialog = (DialogElevateAspiroi)MonoBehaviourSingleton<DialogManager>.Instance.OpenDialog(data, true);
            dialog.championMid = championMid;
            dialog.onComplete = onComplete;
            dialog.onCanceled = onCanceled;
            // InitInfo runs after the fields are set because its sale-item lookup reads
            // championMid.
            dialog.InitInfo(tutorialFlg);
        }

        public static void Complete()
        {
            MonoBehaviourSingleton<DialogManager>.Instance.Complete(DialogType.DialogElevateAspiroi);
        }

        /// <summary>
        /// Empty and without a base call; all setup happens in InitInfo.
        /// </summary>
        public override void InitUI()
        {
        }

        public void InitInfo(bool tutorialFlg=false)
        {
            dialogTutorialFlg = tutorialFlg;

            wgt.confirmButton.isEnabled = false;

            ladonNum = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemNum((int)ItemType.LadonHeart);
            wgt.ladonNumLabel.text = ladonNum.ToString();
            // A count of zero or less greys the Ladon option to half alpha and colours the number,
            // and OnClickUseLadon ignores clicks in that state.
            if (ladonNum <= 0)
            {
                wgt.ladonNumLabel.color = numZeroColor;
                wgt.useLadonWidget.alpha = 0.5f;
            }

            // Matches the sale item whose objectType is LadonHeart and whose objectId equals the
            // champion mid; if none matches, the price label is left unchanged.
            sellItem = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSellItemList().Find(a => a.objectType == (int)ItemType.LadonHeart && a.objectId == championMid);
            if (sellItem != null)
            {
                // Replaces "{price}" in the label's current text, so once it has been replaced, a
                // second InitInfo call finds no placeholder.
                wgt.priceLabel.text = wgt.priceLabel.text.Replace("{price}", sellItem.price);
            }
            if (dialogTutorialFlg)
            {
                MonoBehaviourSingleton<TutorialController>.Instance.SetArrowTarget(wgt.useLadonWidget.gameObject, wgt.useLadonWidget.gameObject.transform.position);
                MonoBehaviourSingleton<TutorialController>.Instance.ArrowActiveChange(true);
            }
        }

        public void OnClickUseLadon()
        {
            if (ladonNum <= 0) { return; }
            wgt.confirmButton.isEnabled = true;
            // The two background sprites are swapped so that the chosen option looks different
            // from the other.
            wgt.ladonBgSprite.spriteName = "scroll_btn_p";
            wgt.moneyBgSprite.spriteName = "scroll_btn_n";

            useType = UseType.Ladon;
            if (dialogTutorialFlg)
            {
                MonoBehaviourSingleton<TutorialController>.Instance.SetArrowTarget(wgt.confirmButton.gameObject, wgt.confirmButton.gameObject.transform.position);
            }
        }

        public void OnClickPayMoney()
        {
            // In the tutorial the money option is blocked, which keeps the player on the Ladon
            // path.
            if (dialogTutorialFlg)
            {
                return;
            }

            wgt.confirmButton.isEnabled = true;
            wgt.ladonBgSprite.spriteName = "scroll_btn_n";
            wgt.moneyBgSprite.spriteName = "scroll_btn_p";

            useType = UseType.Money;
        }

        public void OnClickConfirm()
        {
            if (dialogTutorialFlg)
            {
                // The tutorial arrow is hidden as soon as Confirm is pressed.
                MonoBehaviourSingleton<TutorialController>.Instance.ArrowActiveChange(false);

            }
            if (useType == UseType.Ladon)
            {
                ReleaseChampion();
            }
            else if (useType == UseType.Money)
            {
                // The money path reads sellItem's productId and price.
                ItemPurchase(sellItem.productId, sellItem.price);
            }
        }

        public void OnClickClose()
        {
            if (dialogTutorialFlg)
            {
                return;
            }
            // onCanceled is invoked without a null check, so Create must be given a callback.
            onCanceled();
            Complete();
        }



        public void ReleaseChampion()
        {
            var service = new ReleaseChampionService();
            // The loading circle started here is stopped in OnCompleteHeartBeat.
            LoadingCircle.Play();

            service.request.mid = championMid;
            service.onReceiveResponse += OnChampionReceiveResponse;

            ProtocolManager.Request(service);
        }

        public void OnChampionReceiveResponse(ProtocolServiceBase service)
        {

            // Any other response object returns without sending the heartbeat.
            if (service.responseObject is ReleaseChampionService.Response)
            {
                var data = (ReleaseChampionService.Response)service.responseObject;
                // onComplete runs only after the heartbeat reply arrives, not directly on the
                // release response.
                ApplicationCore.SendHeartBeat(OnCompleteHeartBeat);
            }

        }

        private void OnCompleteHeartBeat(HeartBeatService.Response response)
        {
            // The order is: caller's callback, then close this dialog, then stop the loading
            // circle.
            onComplete();
            Complete();
            LoadingCircle.Stop();
        }

        /**
	 * @brief Item Purchase Do
	 */
        public void ItemPurchase(string productId, string price)
        {
            // StoreManager's callbacks are static fields set just before BuyItem, so the purchase
            // result goes to whoever assigned them most recently.
            StoreManager.onCompleteBuy = OnCompleteBuy;
            StoreManager.onCancelBuy = OnCancelBuy;
            MonoBehaviourSingleton<StoreManager>.Instance.BuyItem(productId);
        }

        /**
         * @brief Call Buy Item Success
         */
        public void OnCompleteBuy(ProtocolServiceBase service)
        {
            if (service.responseObject is BuyItemService.Response)
            {
                var data = (BuyItemService.Response)service.responseObject;
                // A successful purchase takes the same heartbeat path as a release.
                ApplicationCore.SendHeartBeat(OnCompleteHeartBeat);
            }
        }

        /**
         * @brief Call Buy Item Cancel
         */
        public void OnCancelBuy()
        {
            Debug.Log("Purchase canceled.");
            // A cancel only stops the circle; the dialog stays open so another option can be
            // chosen.
            LoadingCircle.Stop();
        }

    }
}
