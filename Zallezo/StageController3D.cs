/*
 * Drives the 3D battle board for a BattleStage. It rents champion, creature and status objects
 * from pools, places them through a PermanentPositionController, and hands visual work to the
 * RimMaterialController and DirectionController3D on the same GameObject. Awake fetches those two
 * components, and Init must follow before the other calls, since it wires the shared box widgets,
 * scene, camera and posCtrl. Several Play methods chain LeanTween delays or coroutines and end by
 * clearing scene.isWaiting, which lets the scene go on. Mouse and button input is turned into
 * scene calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo
{
    public class StageController3D : MonoBehaviourExtends
    {
        [Serializable]
        public class Widgets
        {
            public BoxController.Widgets boxWidgets;
            public GameObject    permanentStatus;
            public FocusIcon     focusIcon;

            /// <summary>
            /// Reads through boxWidgets, so it can only be used after Init has assigned boxWidgets
            /// from the BoxController singleton.
            /// </summary>
            public BattleCamera3D camera {
                get { return boxWidgets.battleCamera; }
            }
        }

        [Serializable]
        public class Pools
        {
            public ObjectPool    championPool;
            public ObjectPool    creaturePool;
        }
        
        [Serializable]
        public class Prefabs
        {
            public GameObject permanentStatusOn3D;
        }

        /// <summary>
        /// Init sets scene and posCtrl. Awake sets matCtrl and directionCrtl from components on
        /// this GameObject, and each stays null if its component is absent.
        /// </summary>
        [HideInInspector] public BattleStage               scene;
        [HideInInspector] public PermanentPositionController posCtrl;
        [HideInInspector] public RimMaterialController       matCtrl;
        [HideInInspector] public DirectionController3D       directionCrtl;
        
        public List<GameObject> testModelList = new List<GameObject>();
        
        /// <summary>
        /// Reads and writes slot 0, so testModelList must hold at least one entry.
        /// </summary>
        public GameObject testModelPref {
            get{ return testModelList[0]; }
            set{ testModelList[0] = value; }
        }

        /// <summary>
        /// Wraps no around the list length: with three models, no 4 picks index 1. no must be
        /// non-negative and the list non-empty, or the indexer or the modulo throws.
        /// </summary>
        public GameObject GetTestModelPref(int no)
        {
            return testModelList[no % testModelList.Count];
        }
        
        public Widgets            widgets = new Widgets();
        public Pools              pools   = new Pools();
        public Prefabs            prefs   = new Prefabs();
        
        public GameObject character {
            get { return scene.widgets.character; }
        }

        private List<DrawnEnchant3D> removeDrawnPermanentList = new List<DrawnEnchant3D>();
        public GuardEffectController guardEffectController {
            get { return scene.widgets.guardEffectController; }
        }
        public CustomCardGrid3D opponentHands {
            get { return scene.widgets.opponentHands; }
        }
        public Transform opponentReturnHandTrans {
            get { return scene.widgets.opponentReturnHandTrans; }
        }

        /// <summary>
        /// Fetches the material and direction controllers that the later effect calls rely on.
        /// </summary>
        public override void Awake()
        {
            matCtrl      = gameObject.GetComponent<RimMaterialController>();
            directionCrtl = gameObject.GetComponent<DirectionController3D>();
        }

        /// <summary>
        /// Pulls the shared widgets from the BoxController singleton first, because widgets.camera
        /// reads through them. It then stores the scene, initialises and enables the camera, and
        /// builds posCtrl from the scene.
        /// </summary>
        public void Init(BattleStage scene)
        {
            widgets.boxWidgets = MonoBehaviourSingleton<BoxController>.Instance.widgets;
            this.scene = scene;
            widgets.camera.Init(this);
            widgets.camera.enabled = true;
            posCtrl    = new PermanentPositionController(this.scene);
        }

        /// <summary>
        /// Rents a pooled champion, activates it, places it on your side through posCtrl and
        /// attaches a status UI. The opponent version below differs only in placement.
        /// </summary>
        public DrawnChampion3D CreateYourChampion()
        {
            var     go  = pools.championPool.RentObject();
            var     dc  = go.GetComponent<DrawnChampion3D>();
            dc.gameObject.SetActive(true);
            posCtrl.PutYourChampion(dc);
            CreatePermanentStatus(dc);
            return dc;
        }

        public DrawnChampion3D CreateOpponentChampion()
        {
            var     go  = pools.championPool.RentObject();
            var     dc  = go.GetComponent<DrawnChampion3D>();
            dc.gameObject.SetActive(true);
            posCtrl.PutOpponentChampion(dc);
            CreatePermanentStatus(dc);
            return dc;
        }

        /// <summary>
        /// Creatures are rented and given a status UI but are not positioned here, and
        /// UpdatePosBySide places them. Weapons come from the same creature pool but are placed at
        /// once.
        /// </summary>
        public DrawnCreature3D CreateYourCreature()
        {
            var     go  = pools.creaturePool.RentObject();
            var     dc  = go.GetComponent<DrawnCreature3D>();
            dc.gameObject.SetActive(true);
            CreatePermanentStatus(dc);
            return dc;
        }

        public DrawnCreature3D CreateOpponentCreature()
        {
            var     go  = pools.creaturePool.RentObject();
            var     dc  = go.GetComponent<DrawnCreature3D>();
            dc.gameObject.SetActive(true);
            CreatePermanentStatus(dc);
            return dc;
        }
        public DrawnCreature3D CreateYourWeapon()
        {
            var go = pools.creaturePool.RentObject();
            var dc = go.GetComponent<DrawnCreature3D>();
            dc.gameObject.SetActive(true);
            posCtrl.PutYourWeapon(dc);
            CreatePermanentStatus(dc);
            return dc;
        }

        public DrawnCreature3D CreateOpponentWeapon()
        {
            var go = pools.creaturePool.RentObject();
            var dc = go.GetComponent<DrawnCreature3D>();
            dc.gameObject.SetActive(true);
            posCtrl.PutOpponentWeapon(dc);
            CreatePermanentStatus(dc);
            return dc;
        }

        /// <summary>
        /// Chooses your side when side equals scene.you.side and the opponent's side for any other
        /// value.
        /// </summary>
        public DrawnCreature3D CreateCreatureBySide(int side)
        {
            if(side == scene.you.side)
                return CreateYourCreature();
            else
                return CreateOpponentCreature();
        }

        /// <summary>
        /// Positioning counterpart to CreateCreatureBySide, which leaves placement alone. Any side
        /// other than yours is placed as the opponent's.
        /// </summary>
        public void UpdatePosBySide(int side, DrawnCreature dc)
        {
            if (side == scene.you.side)
                posCtrl.PutYourCreature(dc);
            else
                posCtrl.PutOpponentCreature(dc);
        }

        public DrawnCreature3D CreateWeaponBySide(int side)
        {
            if (side == scene.you.side)
                return CreateYourWeapon();
            else
                return CreateOpponentWeapon();
        }

        /// <summary>
        /// When pid and mid are both non-zero, finds which side holds enchant pid, plays the
        /// destroy direction on that side's drawn enchant, and drops pid from both param lists. A
        /// zero pid or mid skips straight to the refresh at the end.
        /// </summary>
        public void UpdateEnchant(BattleStageData battleData, int pid = 0, int mid = 0)
        {
            if (pid != 0 && mid != 0)
            {
                DrawnEnchant de = null;
                if (battleData.you.enchantParamList.Exists(a => a.pid == pid))
                {
                    // Takes the drawn enchant at the param list's last index: with three params on
                    // your side this is yourEnchantList[2]. Your side is checked first, so a pid
                    // present on both sides resolves to yours.
                    de = scene.widgets.enchantController.yourEnchantList[battleData.you.enchantParamList.Count - 1];
                }
                else if (battleData.opponent.enchantParamList.Exists(a => a.pid == pid))
                {
                    de = scene.widgets.enchantController.opponentEnchantList[battleData.opponent.enchantParamList.Count - 1];
                }
                if(de != null)
                {
                    directionCrtl.PlayEnchantDestroy(de);
                    // The pid is removed after the destroy direction has received the drawn
                    // enchant and before the refresh below, so the controller rebuilds without it.
                    battleData.you.enchantParamList.RemoveAll(a => a.pid == pid);
                    battleData.opponent.enchantParamList.RemoveAll(a => a.pid == pid);
                }
            }
            scene.widgets.enchantController.UpdateEnchant(battleData);
        }

        /// <summary>
        /// If activation yields a drawn enchant, its destroy direction starts one second later.
        /// scene.isWaiting is cleared after three seconds whether or not an enchant was found.
        /// </summary>
        public void PlayActivateEnchant(BattleStageData battleData, int pid, int mid)
        {
            DrawnEnchant de = scene.widgets.enchantController.ActivateEnchant(battleData, pid, mid);
            if(de != null)
            {
                LeanTween.delayedCall(1.0f, () =>
                {
                    directionCrtl.PlayEnchantDestroy(de);
                });
            }
            LeanTween.delayedCall(3.0f, () =>
            {
                scene.isWaiting = false;
            });
        }

        /// <summary>
        /// Refreshes guard effects from the battle data, then starts the timed destroy sequence for
        /// dp.
        /// </summary>
        public void RemoveCreature(DrawnPermanent dp)
        {
            UpdateGuard();
            PlayDestroyEffect(dp);
        }

        /// <summary>
        /// Returns every champion, creature and status object to its pool, then walks both sides'
        /// permanents. Enchants have the scene's mouse handler detached before their GameObject is
        /// destroyed, and characters have their model destroyed. Other permanent types are left as
        /// they are. Unused assets are unloaded last, once the models have been released.
        /// </summary>
        public void ClearBattleStage()
        {
            pools.championPool.ReturnAll();
            pools.creaturePool.ReturnAll();
            scene.pools.statusPool.ReturnAll();

            foreach (var dp in scene.you.GetAllPermanents())
            {
                if (dp.permanentType == PermanentType.Enchant)
                {
                    (dp as DrawnEnchant).drawnCardEvent -= scene.OnMouseActionOnPermanent;
                    NGUITools.Destroy(dp.gameObject);
                }
                else if (dp.IsCharacter())
                {
                    dp.DestroyModel();
                }
            }

            foreach (var dp in scene.opponent.GetAllPermanents())
            {
                if (dp.permanentType == PermanentType.Enchant)
                {
                    (dp as DrawnEnchant).drawnCardEvent -= scene.OnMouseActionOnPermanent;
                    NGUITools.Destroy(dp.gameObject);
                }
                else if (dp.IsCharacter())
                {
                    dp.DestroyModel();
                }
            }

            Resources.UnloadUnusedAssets();
        }
        
        /// <summary>
        /// Hands every permanent in the battle data to the guard effect controller so it can
        /// recompute the guard visuals.
        /// </summary>
        public void UpdateGuard()
        {
            var guardList = scene.battleData.GetAllPermanents();
            guardEffectController.UpdateGuard(guardList);
        }

        /// <summary>
        /// e.data is expected to be the hit GameObject, and a hit with no DrawnPermanent component
        /// is ignored. Otherwise the event is re-wrapped with the permanent, forwarded to the
        /// scene, and the permanent is focused by pid.
        /// </summary>
        public void OnMouseActionOnPermanent(DrawnCardEventArgs e)
        {
            DrawnPermanent dp = (e.data as GameObject).GetComponent<DrawnPermanent>();
            if (dp == null)
            {
                return;
            }
            DrawnCardEventArgs hitEventData = new DrawnCardEventArgs(e.type, dp);
            scene.OnMouseActionOnPermanent(null, hitEventData);
            scene.SetFocus(Focus.Type.Permanent, dp.pid);
        }

        public void OnMouseActionOnCard(DrawnCardEventArgs e)
        {
            // Looks for a DrawnCard on the hit object or its parents and copes with null or
            // non-GameObject data. The scene is notified even with a null card, but focus is set
            // only for a real card.
            var dc = (e.data == null || (e.data as GameObject) == null) ? null : (e.data as GameObject).GetComponentInParent<DrawnCard>();
            DrawnCardEventArgs hitEventData = new DrawnCardEventArgs(e.type, dc);
            scene.OnMouseActionOnCard(dc, hitEventData);
            if (dc == null) {return;}
            scene.SetFocus(Focus.Type.Card, dc.dcid);
        }

        public void CheckClickButton(string name)
        {
            // Button names other than these two are ignored.
            switch(name)
            {
                case "HomeBtn":
                    scene.OnClickBack();
                    break;
                case "TurnEndBtn":
                    scene.OnClickTurnEnd();
                    break;
            }
        }
        
        public void SetMaterial(List<DrawnPermanent> dpList, RimMatType type)
        {
            matCtrl.FadeInMaterial(dpList, type);
        }
        
        public void SetSelectedMaterial(DrawnPermanent dp)
        {
            matCtrl.SetMaterial(dp, RimMatType.Selected, false);
        }
        
        public void RemoveMaterial(List<DrawnPermanent> dpList)
        {
            matCtrl.RemoveMaterial(dpList);
        }
        
        public void RemoveAllMaterials()
        {
            matCtrl.RemoveAllMaterials();
        }
        
        public void RemoveMaterialsExcludeSelected()
        {
            matCtrl.FadeOutMaterial();
        }

        public void ShowTargetParticles(List<int> pidList)
        {
        }

        public void HideTargetParticles()
        {
        }

        /// <summary>
        /// Rents a status object from the scene's pool and parents it under
        /// widgets.permanentStatus. It links the object to dp so it follows dp's transform, and
        /// activates it only after the target is set.
        /// </summary>
        public void CreatePermanentStatus(DrawnPermanent dp)
        {
            GameObject go2 = scene.pools.statusPool.RentObject();
            GameUtil.PutInto(go2, widgets.permanentStatus, false);
            dp.statusUI = go2.GetComponent<PermanentStatusOn3D>();
            dp.statusUI.target = dp.gameObject.transform;

            go2.SetActive(true);
        }

        public void PlayInitDeckGemsToLibrary()
        {
        }

        public void PlayAbilityEffect(DrawnPermanent dp)
        {
            directionCrtl.PlayAbilityEffect(dp, OnPlayAbilityEffect);
        }

        void OnPlayAbilityEffect()
        {
            scene.FinishAbilityEffect();
        }

        /// <summary>
        /// Marks dp as destroying, schedules the statue-destroyed sound after the direction
        /// controller's destroyWait, and starts the crumble timeline. Measured from the coroutine
        /// start: crumble and destroy effect at 1.5s, status UI returned at 1.9s, scene.isWaiting
        /// cleared at 2.0s, and the model destroyed and the object returned to the creature pool at
        /// 4.0s.
        /// </summary>
        public void PlayDestroyEffect(DrawnPermanent dp)
        {
            dp.IsDestroying = true;

            LeanTween.delayedCall(directionCrtl.sePlayWait.destroyWait, () =>
            {
                MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLB10_Statue_Destroyed, SePlayType.Once);
            });

            StartCoroutine(CoWaitCompleteTweenStone(dp));
        }

        IEnumerator CoWaitCompleteTweenStone(DrawnPermanent dp)
        {
            yield return new WaitForSeconds(1.5f);
            // The model crumbles in the same frame in which the direction controller starts its
            // destroy effect.
            dp.mc.CrumbleModel();
            directionCrtl.PlayDestroyEffect(dp);
            StartCoroutine(CoWaitCompleteDestroy(dp));
        }

        IEnumerator CoWaitCompleteDestroy(DrawnPermanent dp)
        {
            yield return new WaitForSeconds(0.4f);
            scene.pools.statusPool.ReturnObject(dp.statusUI.gameObject);
            yield return new WaitForSeconds(0.1f);
            // The scene is released once the status UI is gone, two seconds before the model is
            // destroyed and pooled.
            scene.isWaiting = false;
            yield return new WaitForSeconds(2.0f);
            dp.DestroyModel();
            pools.creaturePool.ReturnObject(dp.gameObject);
        }

        /// <summary>
        /// Only a DrawnCreature3D gets the magic ball effect, but every permanent gets the summon
        /// effect one second after the call.
        /// </summary>
        public void PlayCardCreature(DrawnPermanent dp)
        {
            if (dp is DrawnCreature3D)
            {
                directionCrtl.PlayMagicBallEffect(dp);
            }

            StartCoroutine(CoWaitCompleteSummonBall(dp));
        }

        IEnumerator CoWaitCompleteSummonBall(DrawnPermanent dp)
        {
            yield return new WaitForSeconds(1.00f);
            PlaySummonEffect(dp);
        }

        public void PlaySummonEffect(DrawnPermanent dp)
        {
            directionCrtl.PlaySummonEffect(dp, OnCompleteSummon);
        }

        /// <summary>
        /// Half a second after the summon direction reports completion, refreshes the worker glow
        /// and releases scene.isWaiting.
        /// </summary>
        public void OnCompleteSummon()
        {
            LeanTween.delayedCall(0.5f, () =>
            {
                scene.bui.selectWorker.UpdateGlowEffect();
                scene.isWaiting = false;
            });
        }

        /// <summary>
        /// The direction controller is given OnCompleteAttack as its completion callback, and that
        /// callback releases scene.isWaiting.
        /// </summary>
        public void PlayAttack(DrawnPermanent attacker, DrawnPermanent blocker, List<DrawnPermanent> blockerList, bool doubleAttack = false)
        {
            directionCrtl.PlayAttack(attacker,blocker, blockerList, OnCompleteAttack,doubleAttack);
        }

        public void OnCompleteAttack()
        {
            scene.isWaiting = false;
        }

        /// <summary>
        /// If the card still carries TefudaCardBehavior, it is taken out of the opponent's hand
        /// grid, its running tweens are cancelled so none keep moving it, and it is marked
        /// InPlaying. The play animator is then triggered and the card is reparented under that
        /// object before the crumble direction starts.
        /// </summary>
        public void PlayCardOppenentCrumbEffect(DrawnCard dc)
        {
            TefudaCardBehavior card = dc.gameObject.GetComponent<TefudaCardBehavior>();
            
            if (card != null)
            {
                opponentHands.RemoveChild(card);
                LeanTween.cancel(card.gameObject);
                card.state = CardState.InPlaying;
            }
            
            widgets.boxWidgets.opponentGemPlayObj.GetComponent<Animator>().SetTrigger("Trigger_Play");
            dc.transform.parent = widgets.boxWidgets.opponentGemPlayObj.transform;
            directionCrtl.PlayCardOppenentCrumbEffect(dc);
        }

        public void PlayCardCrumbleEffect(Vector3 pos, int rarity)
        {
            // Clears scene.isWaiting before the effect starts, so the scene does not wait for it.
            scene.isWaiting = false;
            directionCrtl.PlayCardCrumbleEffect(pos, rarity);
        }

        /// <summary>
        /// Collects enchants for removal, resets guard effects, hides parameters and fades every
        /// permanent with the removing material. With a removing duration of 3 seconds, the sound
        /// fires at 2s, and the disappear effects and enchant material removal run at 3s.
        /// </summary>
        public void PlayAllStatueDisappear()
        {
            removeEnchantList();
            guardEffectController.ResetEffect();
            foreach (DrawnPermanent dp in scene.battleData.GetAllPermanents())
            {
                dp.DisableParamVisible();
            }
            matCtrl.SetMaterial(scene.battleData.GetAllPermanents(),RimMatType.Removing,true);
            matCtrl.TweenRemovingMaterialPower();

            LeanTween.delayedCall(matCtrl.valuesRemoving.duration - 1.0f, () =>
            {
                MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLB26_Battle_End_Statue_Disappear, SePlayType.Once);
            });

            LeanTween.delayedCall(matCtrl.valuesRemoving.duration, () =>
            {
                directionCrtl.PlayAllStatueDisappear();
                directionCrtl.PlayAllPermanentDisappear(removeDrawnPermanentList);
                matCtrl.RemoveRemovingEnchant(removeDrawnPermanentList);
            });
        }

        /// <summary>
        /// Refreshes guard effects and fades dp with the removing material. Once that fade's
        /// duration has passed it plays the statue-to-gem direction, and it sends the gem cards
        /// toward the hands 1.7 seconds later.
        /// </summary>
        public void PlayStatueToGem(DrawnPermanent dp, List<DrawnCard> dcList)
        {
            UpdateGuard();
            matCtrl.SetMaterial(dp, RimMatType.Removing, true);
            matCtrl.TweenRemovingMaterialPower();

            LeanTween.delayedCall(matCtrl.valuesRemoving.duration, () =>
            {
                directionCrtl.PlayStatueToGem(dp);
                LeanTween.delayedCall(1.7f, () =>
                {
                    PlayGemToHand(dp, dcList);
                });
            });
        }

        /// <summary>
        /// Each card is placed 0.1 units above the statue and turned 180 degrees on Y for your side
        /// or 0 degrees for the opponent. After 1.0s it tweens for 0.5s to the return-hand
        /// transform. At 1.5s, when that tween has ended, it joins the hand grid. Each foreach
        /// iteration has its own dc, so every closure acts on its own card.
        /// </summary>
        void PlayGemToHand(DrawnPermanent dp, List<DrawnCard> dcList)
        {
            foreach(var dc in dcList)
            {
                dc.transform.position = dp.transform.position + Vector3.up * 0.1f;
                if (dc.side == scene.you.side)
                {
                    dc.transform.localEulerAngles = new Vector3(0, 180, 0);
                }
                else
                {
                    dc.transform.localEulerAngles = new Vector3(0, 0, 0);
                }

                LeanTween.delayedCall(1.0f, () =>
                {
                    if (dc.side == scene.you.side)
                    {
                        Vector3 toPos = scene.widgets.yourReturnHandTrans.position;
                        Vector3 toLocalEulerAngles = scene.widgets.yourReturnHandTrans.localEulerAngles;
                        LeanTween.move(dc.gameObject, toPos, 0.5f).setEase(AnimCurves.InOut1);
                        LeanTween.rotateLocal(dc.gameObject, toLocalEulerAngles, 0.5f).setEase(AnimCurves.InOut1);
                    }
                    else
                    {
                        // Opponent cards aim 10 units along negative x from the return-hand
                        // position and snap back onto it when the tween completes: with the target
                        // at x = 5, the tween ends at x = -5 and the card then jumps to x = 5.
                        Vector3 toPos = opponentReturnHandTrans.position - Vector3.right * 10.0f;
                        Vector3 toLocalEulerAngles = opponentReturnHandTrans.localEulerAngles;
                        LeanTween.move(dc.gameObject, toPos, 0.5f).setEase(AnimCurves.InOut1)
                            .setOnComplete(() =>
                                {
                                    dc.transform.position = toPos + Vector3.right * 10.0f;
                                }
                            );
                        LeanTween.rotateLocal(dc.gameObject, toLocalEulerAngles, 0.5f).setEase(AnimCurves.InOut1);
                    }
                });

                LeanTween.delayedCall(1.5f, () =>
                {
                    if (dc.side == scene.you.side)
                    {
                        // Only a non-null result from AddChild is marked InHand and triggers a
                        // reposition of the grid.
                        var card = scene.widgets.yourHands.AddChild(dc.transform);
                        if (card != null)
                        {
                            card.state = CardState.InHand;
                            scene.widgets.yourHands.Reposition();
                        }
                    }
                    else
                    {
                        var card = opponentHands.AddChild(dc.transform);
                        if (card != null)
                        {
                            card.state = CardState.InHand;
                            opponentHands.Reposition();
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Without directInfo the wait is zero seconds. Otherwise the coroutine waits for the
        /// duration the direction controller returns and then releases the scene's wait for index.
        /// Brightness is reset one second after the call in either case.
        /// </summary>
        public void PlayDirect(DirectInfo directInfo, int actorDcid, List<DrawCardInfo> cardList, int index)
        {
            float duration = 0.0f;
            if(directInfo != null)
                duration = directionCrtl.PlayDirect(directInfo, actorDcid, cardList);

            StartCoroutine(CoWaitCompleteDirect(duration, index));

            LeanTween.delayedCall(1.0f, () =>
            {
                LightManager.ResetAllBrightness(0.5f);
            });
        }

        public IEnumerator CoWaitCompleteDirect(float duration, int index)
        {
            yield return new WaitForSeconds(duration);
            scene.IsWaitingFalse(index);
        }

        /// <summary>
        /// Stores the card id and position on the direction controller for its later effects.
        /// </summary>
        public void KeepCardObjectData(int dcid, Vector3 pos)
        {
            directionCrtl.currentCardDcid = dcid;
            directionCrtl.currentCardPosition = pos;
        }

        /// <summary>
        /// Walks each side's drawn enchants by index and keeps those whose index is below that
        /// side's param count. With four drawn and two params, indices 0 and 1 are added to
        /// removeDrawnPermanentList and given the removing material.
        /// </summary>
        void removeEnchantList()
        {
            int i = 0;
            foreach (DrawnEnchant3D de in scene.widgets.enchantController.yourEnchantList)
            {
                if(i <= scene.battleData.you.enchantParamList.Count - 1)
                {
                    removeDrawnPermanentList.Add(de);
                    matCtrl.SetMaterialEnchant(de, RimMatType.Removing, false);
                }
                i++;
            }
            i = 0;
            foreach (DrawnEnchant3D de in scene.widgets.enchantController.opponentEnchantList)
            {
                if (i <= scene.battleData.opponent.enchantParamList.Count - 1)
                {
                    removeDrawnPermanentList.Add(de);
                    matCtrl.SetMaterialEnchant(de, RimMatType.Removing, false);
                }
                i++;
            }
        }
    }
}
