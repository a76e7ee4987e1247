/*
 * Shows purchase buttons and sends a pack purchase request when any of them is clicked. A
 * successful reply updates the user's pack count and returns to the shop after a confirmation
 * belt.
 */
using UnityEngine;
using Zallezo.ProtocolService;
using System;


namespace Zallezo
{
    public class ShopCoinSubScene : SubScene
    {
        public UIGrid grid;

        public override void Start()
        {
            base.Start();

            // Every UIButton under the grid gets the same handler, so all of them send an
            // identical request.
            UIButton[] buttonList = grid.GetComponentsInChildren<UIButton>();
            for(int i = 0; i < buttonList.Length; i++)
            {
                EventDelegate.Add(buttonList[i].onClick, OnBuyClick);
            }
        }

        private void OnBuyClick()
        {
            var reqBuyPack = new BuyPackService();
            reqBuyPack.onReceiveResponse += OnReceiveResponse;
            reqBuyPack.onReceiveResponseError += OnReceiveResponseError;
            DateTime date = System.DateTime.Now;
            // The pay id is local time down to ten-thousandths of a second. The format yields 18
            // digits, so two clicks within the same 0.1 ms produce the same id.
            reqBuyPack.request.payId = date.ToString("yyyyMMddHHmmssffff");
            reqBuyPack.request.itemId = "cCVm0KPf"; // テスト用
            reqBuyPack.request.type = 99;
            reqBuyPack.request.buyuid = MonoBehaviourSingleton<ProtocolManager>.Instance.UserId;
            ProtocolManager.Request(reqBuyPack);
        }

        public void OnReceiveResponse(Zallezo.ProtocolService.ProtocolServiceBase service)
        {
            // Responses of any other type are ignored.
            if(service.responseObject is BuyPackService.Response)
            {
                var res = service.responseObject as BuyPackService.Response;
                Debug.Log("ProtocolService.BuyPackService.Response result=" + res.result);
                // packnum is written to the model before result is checked, so a failed purchase
                // also updates it.
                MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.packnum = res.packnum;
                Debug.Log("packnum=" + MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.packnum);
                if(res.result == 0)
                {
                    // Only result 0 shows the success belt. Closing it completes the dialog and
                    // returns to the shop.
                    DialogBelt.Create("Purchase Success!!!", () =>
                    {
                        MonoBehaviourSingleton<DialogManager>.Instance.Complete();
                        MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.Shop);
                    });
                }
            }
        }

        public void OnReceiveResponseError(Zallezo.ProtocolService.ProtocolServiceBase service)
        {
            // Errors are only logged. The user stays on this screen.
            Debug.Log("OnReceiveResponseError");
        }

        public void OnClickClose()
        {
            MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.Shop);
        }
    }
}
