/*
 * Runs the shop's pack-opening presentation across the tman, hand, paper, pen and purse animators,
 * and sends the pack-open and receive-card requests. Start links tman's end callbacks into a
 * chain. Receive start leads to Act_PlayReceiveEnd, receive end to Act_PlayGive, and the give
 * throw to Act_Throw. Act_Throw flies balls to the card slots and then starts the card panel's
 * show. A successful response stores the received cards in rcvCardList and the model, then
 * switches to the ShopGetGem sub-scene. OpenPack and ReceiveCard set the card panel's tilt and
 * reveal flag before requesting.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zallezo
{
    public class ShopAnimationController : MonoBehaviour 
    {
        //---------------------------------------------
        // SerializeFields
        //---------------------------------------------
        public TmanController	    tman;					// Tmanモーションキャッシュ変数宣言
        public MecanimController	tmanHand;				// Tmanモーションキャッシュ変数宣言

        public MecanimController	paper;					// 紙モーションキャッシュ変数宣言
        public MecanimController 	pen;					// ペンモーションキャッシュ変数宣言

        public MecanimController	purse;					// 財布モーションキャッシュ変数宣言
        public GameObject	        DrawCardEvent;					// カードドロー用VFXキャッシュ変数宣言
        public SelectCardPanel	    selectCardPanel;				// カードセレクトキャッシュ変数宣言

        /// <summary>
        /// OpenPack and ReceiveCard set its revealFlg: true for a single pack, false otherwise.
        /// </summary>
        public GridCard    gridCard;
        /// <summary>
        /// Instantiated once per card in Act_Throw, starting at thrownTrans.
        /// </summary>
        public GameObject 	ballPrefab;
        public Transform 	thrownTrans;

        public Animator      gemLightAnim;			// gemライトキャッシュ変数宣言
        public ParticleSystem sphereSplit;	// spheresplitキャッシュ変数宣言
        public GameObject   sphere2Gem;			// sphere2Gempkキャッシュ変数宣言

        public CardDetail3D	    cardDetail3d;	// カードのディティールキャッシュ型宣言

        /// <summary>
        /// Per-tier camera shake settings read by VfxCameraShake.
        /// </summary>
        public OpenGem	        openGem = new OpenGem();				// カードのゲットとUR演出キャッシュ型宣言

        /// <summary>
        /// Cards from the latest successful response. Each success overwrites it.
        /// </summary>
        public CardInfo[]	    rcvCardList;	// カード受け取り情報
        public Widgets wgt;

        //---------------------------------------------
        // Fields
        //---------------------------------------------
        private int receiveType;
        private VFXCamera vfxCamera;
        /// <summary>
        /// PlayOpen clears this, so later PlayOpen calls do nothing until something sets it back to
        /// true.
        /// </summary>
        public bool isAwake = true;
        [System.Serializable]
        public class Widgets
        {

        }
        /// <summary>
        /// Holds the balls spawned by Act_Throw until the delayed cleanup destroys them.
        /// </summary>
        private List<GameObject> ballList = new List<GameObject>();
        private List<GameObject> sphereSplitList = new List<GameObject>();

        //---------------------------------------------
        // System Methods
        //---------------------------------------------
        //----------------------------------------
        void Start () 
        {
            // Can end up null if the camera object has no VFXCamera. VfxCameraShake then does
            // nothing.
            vfxCamera = MonoBehaviourSingleton<CameraManager>.Instance.gameObject.GetComponent<VFXCamera>();
            // Links tman's animation-end callbacks into the receive, give and throw chain. They
            // must be set before tman reaches those points.
            tman.endAct_ReceiveStart = Act_PlayReceiveEnd;
            tman.endAct_ReceiveEnd = Act_PlayGive;
            tman.endAct_GiveThrow = Act_Throw;
        }

        //----------------------------------------
        void Update () 
        {
        }

        //----------------------------------------
        // カメラ揺れ
        public void VfxCameraShake(int shake = 1)
        {
            if(vfxCamera == null)
            {
                return;
            }
            // VfxCameraの揺れ幅の指定変数(振動時間，振幅，カーブ)
            if(shake == 1)
            {
                // A shake of 1 uses the Common values and 2 uses Rare. Any other value, such as 0
                // or 3, uses Legendary.
                vfxCamera.Shake(openGem.open_CommonShakeCameraTime, openGem.open_CommonShakeCameraRange, openGem.atk_CommonShakeCameraCurve);
            }
            else if(shake == 2)
            {
                //カメラ揺れ制御スクリプトshakeの関数
                vfxCamera.Shake(openGem.open_RareShakeCameraTime, openGem.open_RareShakeCameraRange, openGem.atk_RareShakeCameraCurve);
            }
            else
            {
                vfxCamera.Shake(openGem.open_LegendaryShakeCameraTime, openGem.open_LegendaryShakeCameraRange, openGem.atk_LegendaryShakeCameraCurve);
            }
        }

        //-----------------------------------------
        public void PlayOpen()
        {
            if(!isAwake)
            {
                return;
            }
            isAwake = false;
            // tman gets the literal "Trg_Open", while the other four animators get the None
            // trigger.
            tman.SetTrigger("Trg_Open");
            tmanHand.SetTrigger(ShopAnimTriggerType.None);
            paper.SetTrigger(ShopAnimTriggerType.None);
            pen.SetTrigger(ShopAnimTriggerType.None);
            purse.SetTrigger(ShopAnimTriggerType.None);
        }

        public void PlaySelect()
        {
            tman.SetTrigger("Trg_Select");
            // None and Select are both set in the same frame. Unity keeps each trigger set until a
            // transition consumes it.
            paper.SetTrigger(ShopAnimTriggerType.None);
            paper.SetTrigger(ShopAnimTriggerType.Select);
            pen.SetTrigger(ShopAnimTriggerType.None);
            pen.SetTrigger(ShopAnimTriggerType.Select);
        }

        public void PlaySelectYes()
        {
            tman.SetTrigger("Trg_SelectYes");
            paper.SetTrigger("Trg_SelectYes");
            pen.SetTrigger("Trg_SelectYes");

            // Random.Range with ints excludes the upper bound, so receiveType is 0 or 1. The same
            // value goes to tman, paper, pen and tmanHand so they play matching variants. The
            // purse does not get it.
            receiveType = UnityEngine.Random.Range(0, 2);
            tman.SetInteger("ReceiveType", receiveType);
            paper.SetInteger("ReceiveType", receiveType);
            pen.SetInteger("ReceiveType", receiveType);
            tmanHand.SetInteger("ReceiveType", receiveType);
        }

        public void PlaySelectNo()
        {
            tman.SetTrigger("Trg_SelectNo");
            paper.SetTrigger("Trg_SelectNo");
            pen.SetTrigger("Trg_SelectNo");
        }

        public void PlayClose()
        {
            tman.SetTrigger(ShopAnimTriggerType.Close);
            paper.SetTrigger(ShopAnimTriggerType.None);
            pen.SetTrigger(ShopAnimTriggerType.None);
        }

        //----------------------------------------
        // 受け取り終了
        private void Act_PlayReceiveEnd()
        {
            // Called by tman when its receive start ends. It moves tman and the hand to the
            // receive-end step and plays the sign sound.
            tman.SetTrigger(ShopAnimTriggerType.ReceiveEnd);
            tmanHand.SetTrigger(ShopAnimTriggerType.ReceiveEnd);
            MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLA13_Shop_Merchant_Sign, SePlayType.Once);
        }

        //----------------------------------------
        // 財布を渡す
        private void Act_PlayGive()
        {
            // Called by tman when receive ends. It starts the purse give animation, whose throw
            // end then triggers Act_Throw.
            purse.SetTrigger(ShopAnimTriggerType.Give);
            MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLA15_Shop_Merchant_Action, SePlayType.Once);
        }

        //----------------------------------------
        // ボールを投げる
        private void Act_Throw()
        {
            // The split effect is moved to the throw origin before playing.
            sphereSplit.gameObject.SetActive(true);
            sphereSplit.transform.position = thrownTrans.position;
            sphereSplit.Play();
            purse.SetTrigger(ShopAnimTriggerType.None);

            int count = 0;
            foreach(CommonCard card in selectCardPanel.commonCardList)
            {
                // Caps the throw at ten balls, since count runs 0 to 9. With 15 cards, only the
                // first 10 get a ball and a gem.
                if(count > 9)
                {
                    break;
                }
                GameObject ball = Instantiate(ballPrefab) as GameObject;
                ball.transform.position = thrownTrans.position;
                ballList.Add(ball);
                // Each ball tweens from thrownTrans to its card in 0.5 seconds.
                LeanTween.move(ball, card.gameObject.transform.position, 0.5f).setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.Out1);

                GameObject gem = Instantiate(sphere2Gem) as GameObject;
                // openPackFlag is set by OpenPack for a single pack, and then each gem is flipped
                // 180 degrees around z.
                if(selectCardPanel.openPackFlag)
                {
                    var angle = gem.transform.localEulerAngles;
                    angle.z = 180f;
                    gem.transform.localEulerAngles = angle;
                }
                VFXController vfx = gem.GetComponent<VFXController>();
                // From and to are the same card position, so the gem effect plays in place for 0.5
                // seconds.
                vfx.fromPos = card.gameObject.transform.position;
                vfx.toPos = card.gameObject.transform.position;
                vfx.Play(0.5f, null);
                count++;
            }

            // After 1.5 seconds, well after the 0.5 second tweens, the panel show starts and the
            // balls are destroyed.
            LeanTween.delayedCall(1.5f, () =>
            {
                selectCardPanel.StartShow();
                foreach(GameObject ball in ballList)
                {
                    Destroy(ball);
                }
                ballList.Clear();
                sphereSplitList.Clear();
            });
        }

        public void OpenPack(int packId, int num)
        {
            // The loading circle is stopped at the end of OnReceiveResponse.
            LoadingCircle.Play(true);
            Zallezo.ProtocolService.PackOpenService packOpenService = new Zallezo.ProtocolService.PackOpenService();
            packOpenService.request.packId = packId;
            packOpenService.request.packNum = num;
            // A single pack lays the panel flat (x = 0) with reveal on. Any other count tilts it
            // to 30 degrees with reveal off.
            if(num == 1)
            {
                selectCardPanel.openPackFlag = true;
                gridCard.revealFlg = true;
                var anglePos = selectCardPanel.transform.localEulerAngles;
                anglePos.x = 0f;
                selectCardPanel.transform.localEulerAngles = anglePos;
            }
            else
            {
                gridCard.revealFlg = false;
                var anglePos = selectCardPanel.transform.localEulerAngles;
                anglePos.x = 30f;
                selectCardPanel.transform.localEulerAngles = anglePos;
            }
            // The handler goes on this fresh service object, so it fires only for this request.
            packOpenService.onReceiveResponse += OnReceiveResponse;
            ProtocolManager.Request(packOpenService);
        }

        //----------------------------------------
        // カード受け取り
        public void ReceiveCard()
        {
            LoadingCircle.Play(true);
            Zallezo.ProtocolService.ReceiveCardService receiveCardService = new Zallezo.ProtocolService.ReceiveCardService();
            // Receiving cards always uses the tilted 30 degree layout with reveal off, and it
            // leaves openPackFlag unchanged.
            gridCard.revealFlg = false;
            var anglePos = selectCardPanel.transform.localEulerAngles;
            anglePos.x = 30f;
            selectCardPanel.transform.localEulerAngles = anglePos;
            receiveCardService.onReceiveResponse += OnReceiveResponse;
            ProtocolManager.Request(receiveCardService);
        }

        //----------------------------------------
        private void OnReceiveResponse(Zallezo.ProtocolService.ProtocolServiceBase service)
        {
            // Dispatches on the response type, since OpenPack and ReceiveCard share this handler.
            if(service.responseObject is Zallezo.ProtocolService.PackOpenService.Response)
            {
                Zallezo.ProtocolService.PackOpenService.Response res 
                    = service.responseObject as Zallezo.ProtocolService.PackOpenService.Response;
                // A result of 0 is treated as success. Any other result returns before the cards
                // are stored and before the loading circle is stopped.
                if(res.result != 0)
                {
                    return;
                }
                // The cards are added to the model before the heartbeat and the switch to
                // ShopGetGem.
                MonoBehaviourSingleton<ApplicationModel>.Instance.AddCard(res.cardInfoList);
                ApplicationCore.SendHeartBeat(null);
                rcvCardList = res.cardInfoList;
                Analytics.SendCardsGet(rcvCardList, "Pack Open in Store");
                MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.ShopGetGem, 0.5f, false);
            }
            else if(service.responseObject is Zallezo.ProtocolService.ReceiveCardService.Response)
            {
                Zallezo.ProtocolService.ReceiveCardService.Response res 
                    = service.responseObject as Zallezo.ProtocolService.ReceiveCardService.Response;
                if(res.result != 0)
                {
                    return;
                }
                MonoBehaviourSingleton<ApplicationModel>.Instance.AddCard(res.cardInfoList);
                ApplicationCore.SendHeartBeat(null);
                rcvCardList = res.cardInfoList;
                // Same flow as the pack-open branch, with a different analytics label.
                Analytics.SendCardsGet(rcvCardList, "Receive Gems in Store");
                MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.ShopGetGem, 0.5f, false);
            }
            LoadingCircle.Stop(false);
        }

        //----------------------------------------
        // カード演出スキップ
        public void OnClick()
        {
            // Sends Skip to all five animators at once and plays the action sound.
            tman.SetTrigger(ShopAnimTriggerType.Skip);
            paper.SetTrigger(ShopAnimTriggerType.Skip);
            pen.SetTrigger(ShopAnimTriggerType.Skip);
            purse.SetTrigger(ShopAnimTriggerType.Skip);
            tmanHand.SetTrigger(ShopAnimTriggerType.Skip);
            MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLA15_Shop_Merchant_Action, SePlayType.Once);
        }

        //----------------------------------------
        public void OnDestroy()
        {
        }

        //================================================
        //演出の変数群(カメラ揺れ値)
        //================================================
        [System.Serializable]
        public class OpenGem
        {
            /// <summary>
            /// Inspector groups per rarity tier: shake duration, shake range and shake curve,
            /// passed to VFXCamera.Shake in that order.
            /// </summary>
            [HeaderAttribute("カメラ揺れ(Common)")]
            public float open_CommonShakeCameraTime;
            public float open_CommonShakeCameraRange;
            public AnimationCurve atk_CommonShakeCameraCurve;
            [HeaderAttribute("カメラ揺れ(Rare)")]
            public float open_RareShakeCameraTime;
            public float open_RareShakeCameraRange;
            public AnimationCurve atk_RareShakeCameraCurve;
            [HeaderAttribute("カメラ揺れ(Legendary)")]
            public float open_LegendaryShakeCameraTime;
            public float open_LegendaryShakeCameraRange;
            public AnimationCurve atk_LegendaryShakeCameraCurve;
        }
    }
}
