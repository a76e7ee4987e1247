/*
 * Builds a pile of gem objects under this object, one per card copy in the player's deck, then
 * animates them rising and flying one by one into the library. InitGems must run first: it fills
 * the card list that PlayMoveUpAll and PlayMoveToLibraryAll use, and it restores the start
 * position the rise moves away from. The list is emptied once the gems are sent off, and each gem
 * destroys itself when it reaches the library.
 */
using System;
using UnityEngine;

namespace Zallezo
{
    public class InitDeckGemsController : MonoBehaviour
    {
        BattleStage _stage;
        BattleStage stage
        {
            get
            {
                if (_stage == null)
                _stage = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.battleStage;

                return _stage;
            }
        }
        UIGrid3D _grid3D;
        UIGrid3D grid3D
        {
            get
            {
                if (_grid3D == null)
                _grid3D = gameObject.GetComponent<UIGrid3D>();

                return _grid3D;
            }
        }
        [Serializable]
        public class Widgets
        {
            public Transform libraryTrans;
        }
        [Serializable]
        public class TweenParams
        {
            public float startDelay;
            public float moveUpDuration;
            public float moveUpValue;
            public AnimationCurve moveUpCurve;
            public float intoCrystalDelay;
            public float intoCrystalDuration;
            public AnimationCurve intoCrystalCurve;
            public float intoCrystalDelayEachGems;
        }
        public Widgets wgt = new Widgets();
        public TweenParams tweenParams;
        System.Collections.Generic.List<DrawnCard> cardList = new System.Collections.Generic.List<DrawnCard>();
        Vector3 defaultPos;
        /// <summary>
        /// Records the resting position that InitGems returns to and that the rise is measured
        /// from.
        /// </summary>
        public void Awake()
        {
            defaultPos = transform.localPosition;
        }
        public void InitGems()
        {
            transform.localPosition = defaultPos;
            cardList.Clear();
            DeckInfo deckInfo = null;
            // A replay uses its first player's deck, a custom battle uses the saved deck numbered
            // deckNo, and any other battle uses the basic deck with that number. If no deck is
            // found, no gems are made.
            if (stage.binfo.isReplay)
            {
                deckInfo = new DeckInfo(stage.binfo.replayGeneral.players[0]);
            }
            else if (stage.binfo.isCustom)
            {
                deckInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.GetDeck(stage.binfo.deckNo);
            }
            else
            {
                deckInfo = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetBasicDeckInfo(stage.binfo.deckNo);
            }
            if (deckInfo == null)
            {
                return;
            }
            foreach (CardInfo info in deckInfo.cardInfoList)
            {
                CardInfo tmp = MonoBehaviourSingleton<LocalMasterManager>.Instance.GetCard(info.mid);
                // Makes info.num copies of each card, each turned 180 degrees about Y;
                // grid3D.Reposition then lays them out.
                for (int i = 0; i < info.num; i++)
                {
                    GameObject gemObj = CommonAssets.CardInstance(tmp.spellType);
                    DrawnCard dc = gemObj.GetComponent<DrawnCard>();
                    dc.SetCardInfo(tmp);
                    gemObj.transform.parent = transform;
                    gemObj.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
                    cardList.Add(dc);
                    dc.SetCastShadow(true);
                }
            }
            grid3D.Reposition();
        }
        /// <summary>
        /// Starts the rise and the flight schedule together after startDelay, and the flight then
        /// waits intoCrystalDelay more. Does nothing if no gems were made or they have already been
        /// sent.
        /// </summary>
        public void PlayMoveUpAll()
        {
            if (cardList.Count <= 0)
            {
                return;
            }
            LeanTween.delayedCall(tweenParams.startDelay, () =>
            {
                LeanTween.moveLocal(gameObject, defaultPos + Vector3.up * tweenParams.moveUpValue, tweenParams.moveUpDuration).setEase(tweenParams.moveUpCurve);
            });
            LeanTween.delayedCall(tweenParams.startDelay, () =>
            {
                PlayMoveToLibraryAll();
            });
        }

        public void PlayMoveToLibraryAll()
        {
            LeanTween.delayedCall(tweenParams.intoCrystalDelay, () =>
            {
                MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLB21_Battle_Opening_B_Gem_In, SePlayType.Once);

                foreach (DrawnCard cardObj in cardList)
                {
                    PlayMoveToLibrary(cardObj);
                }
                // The list is emptied as soon as the flights are scheduled, so a second call finds
                // nothing to move until InitGems runs again.
                cardList.Clear();
            });
        }

        /// <summary>
        /// Delays each gem by its world distance to the library times intoCrystalDelayEachGems, so
        /// nearer gems leave first. Through PlayMoveUpAll, with startDelay 0.5, intoCrystalDelay 1
        /// and a per-unit delay of 0.1, a gem 3 units away starts flying at 0.5 + 1 + 0.3 = 1.8
        /// seconds. The library position the gem flies to is read when its delay ends.
        /// </summary>
        void PlayMoveToLibrary(DrawnCard dc)
        {
            float distance = (dc.transform.position - wgt.libraryTrans.position).magnitude;
            LeanTween.delayedCall(dc.gameObject, distance * tweenParams.intoCrystalDelayEachGems, () =>
                {
                    LeanTween.move(dc.gameObject, wgt.libraryTrans.position, tweenParams.intoCrystalDuration).setOnComplete(() =>
                    {
                        Destroy(dc.gameObject);
                    }).setEase(tweenParams.intoCrystalCurve);
                });
        }
    }
}
