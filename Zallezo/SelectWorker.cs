/*
 * Drives target selection in battle. It takes the cards, board positions, count and side sent by
 * the server, decides whether the player picks units on the board or cards, highlights the
 * choices, and collects clicks until the count is met. SelectAtSelectPhase resets state and calls
 * DoSelect, which narrows cards to units, caps the bounds and shows glows, slots and areas. Clicks
 * arrive through OnMouseOnCard and OnClickPositionSlot, which fill the selected lists, and
 * completion goes through SelectComplete to scene.bui.CardSelectConfirm. The selected lists stay
 * filled until the next ClearList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Zallezo {
    public class SelectWorker {

        [HideInInspector]public BattleStage scene;
        public int pid { get; set; }
        public int dcid { get; set; }
        /// <summary>
        /// Only the value 1 makes the selection cancelable. ClearList leaves it unchanged.
        /// </summary>
        private int  cancelableFlag = 0;
        public bool isCancelable
        {
            get
            {
                return cancelableFlag == 1 ? true : false;
            }
        }



        //プレイされるカードの選択対象が入る
        public List<int> selectablePidList = new List<int>();
        //選択した対象が入る
        public List<int> selectedPidList = new List<int>();
        //サーバから受け取るカードが入る
        public List<DrawCardInfo> receiveCardList = new List<DrawCardInfo>();
        //サーバから受け取る場所が入る
        public List<PositionInfo> receivePositionList = new List<PositionInfo>();

        //選択した対象が入る
        public List<DrawCardInfo> selectedCardList = new List<DrawCardInfo>();
        //選択した場所が入る
        public List<PositionInfo> selectedPositionList = new List<PositionInfo>();

        /// <summary>
        /// Bounds on selectedCount, both reset to 1 by ClearList. When they are equal, reaching the
        /// count completes at once. Otherwise completion waits for OnClickConfirm.
        /// </summary>
        private int selectNumMin = 1;
        private int selectNumMax = 1;
        /// <summary>
        /// Cards, unit ids and positions share one limit, so together they count against selectNumMax.
        /// </summary>
        public int selectedCount { get { return selectedCardList.Count + selectedPidList.Count + selectedPositionList.Count; } }

        /// <summary>
        /// With 0, units are highlighted by glow. Any other value shows particles at each unit
        /// instead, and is passed to ShowArea.
        /// </summary>
        public int receiveTargetSide = 0;

        public SelectWorker(BattleStage scene) {
            this.scene = scene;
        }

        public void SelectAtSelectPhase(ServerToClientParam param)
        {
            // The cancelable flag is set only here. The other overload keeps the previous value.
            cancelableFlag = param.cancelableFlag;
            SelectAtSelectPhase(param.cardList, param.positionList, param.selectNum, param.targetArea);
        }

        public void SelectAtSelectPhase(List<DrawCardInfo> cardList, List<PositionInfo> positionList, int selectNum, int targetSide = 0)
        {
            // ClearList runs first. The caller's own list objects are then kept, so later
            // ClearList calls empty those objects too.
            ClearList();
            receiveCardList = cardList;
            receivePositionList = positionList;
            // Min and max start equal, so the selection completes as soon as that many are picked.
            selectNumMin = selectNum;
            selectNumMax = selectNum;
            receiveTargetSide = targetSide;

            DoSelect();
        }

        public void DoSelect()
        {
            // When the bounds cross, min wins: min 2 and max 1 become 2 and 2.
            if (selectNumMax < selectNumMin)
            {
                selectNumMax = selectNumMin;
            }

            if (receiveCardList.Count > 0)
            {
                //ターゲットされうるPermanentが入っているかどうかチェック
                List<DrawCardInfo> dciListCreature = FilterReceiveCardListWhereIsPermanent();

                // When any received card is a unit on the board, the list is narrowed to those
                // units and the other cards are dropped.
                if (dciListCreature.Count > 0)
                {
                    //その対象をreceiveCardList入れ替える
                    receiveCardList = dciListCreature;

                    //サーバから渡される数がreceiveCardの数より大きい場合は、receiveCardの数 = selectNum
                    if (receiveCardList.Count < selectNumMax)
                    {
                        // Both bounds are capped at the number of choices. Asking for 3 with 2
                        // units gives 2 and 2.
                        selectNumMax = receiveCardList.Count;
                    }
                    if (receiveCardList.Count < selectNumMin)
                    {
                        selectNumMin = receiveCardList.Count;
                    }

                    //Permanentが含まれているはずなので、Permanent選択へ移行
                    SelectPermanent();
                }
                else
                {
                    //カード選択パネルを開く
                    Debug.Log("sw: selectCard");

                    //サーバから渡される数がreceiveCardの数より大きい場合は、receiveCardの数 = selectNum
                    if (receiveCardList.Count < selectNumMax)
                    {
                        selectNumMax = receiveCardList.Count;
                    }
                    if (receiveCardList.Count < selectNumMin)
                    {
                        selectNumMin = receiveCardList.Count;
                    }

                    // Only the discard sub-timing opens a panel here. Other card selections only
                    // get their bounds capped.
                    if (scene.bui.selectSubTiming == SelectTimingType.Sub_Discard)
                    {
                        scene.widgets.ssWidgets.discardPanel.Show(selectNumMax);
                    }

                }
            }
            // Slots and areas update even without cards, since a selection can be of positions
            // only.
            SelectPosition();
            SelectArea();
        }

        public void SelectPermanent()
        {
            //居場所があるカード→Pemanentを選ぶ
            List<DrawnPermanent> dpList = scene.battleData.GetPermanentList(receiveCardList);
            // Units already picked are left out of the highlight. With side 0, foe units glow, and
            // own units show a guard during attack selection and glow otherwise. Any other side
            // shows particles at every listed unit, picked ones included.
            List<int> youPidList = new List<int>();
            List<int> foePidList = new List<int>();
            foreach (DrawnPermanent dp in dpList)
            {
                if (!selectedPidList.Contains(dp.pid))
                {
                    if (dp.side == scene.you.side)
                    {
                        youPidList.Add(dp.pid);
                    }
                    else
                    {
                        foePidList.Add(dp.pid);
                    }
                }
            }
            scene.util.HideAllPermanentGlow();
            if (receiveTargetSide == 0)
            {
                scene.util.ShowPermanentGlow(foePidList);
                if (scene.bui.selectSubTiming == SelectTimingType.Sub_SelectAttack)
                {
                    scene.util.ShowPermanentGuard(youPidList);
                }
                else//スペルでターゲット
                {
                    scene.util.ShowPermanentGlow(youPidList);
                }
            }
            else
            {
                //Permanentの場所にParticleを出す
                scene.widgets.characterSlot.ShowParticles(dpList);
            }
        }

        public void SelectPosition()
        {
            scene.widgets.characterSlot.UpdateSlot(receivePositionList);
        }

        public void SelectArea()
        {
            scene.widgets.characterSlot.ShowArea(receiveTargetSide);
        }

        public void StartSelectionChangeCard(List<DrawnPermanent> listCreature)
        {
            // Runs only in change-creature mode with at least one unit. Those units become the
            // choices, and exactly one must be picked.
            if (!scene.bui.IsChangeCreature() || listCreature.Count <= 0)
            {
                return;
            }
            ClearList();

            for (int i = 0; i < listCreature.Count; i++)
            {
                selectablePidList.Add(listCreature[i].pid);
            }
            scene.util.HideAllPermanentGlow();
            scene.util.ShowPermanentGlow(selectablePidList);


            selectNumMin = 1;
            selectNumMax = 1;
        }

        public void OnMouseOnCard(DrawnCardEventArgs e)
        {
            if (e.type == DrawnCardEventType.Click)
            {
                //渡されたカードが対象かどうか
                DrawnPermanent dp = e.data as DrawnPermanent;
                // A click on a unit that is not a choice is handled as a click on its board
                // position, which cancels if that position is not a choice either.
                if (!CheckSelectable(dp))
                {
                    OnClickPositionSlot(dp.currentParam.position);
                    return;
                }

                // Clicking a picked unit unpicks it and restores its selectable rim material.
                if (dp.IsSelected)
                {
                    RemoveFromList(dp);
                    StageController3D sc = scene.stage3D;
                    List<DrawnPermanent> dpList = new List<DrawnPermanent>();
                    dpList.Add(dp);
                    sc.SetMaterial(dpList, RimMatType.Selectable);
                }
                else
                {
                    // Picks past the maximum are ignored. After adding, completion happens only
                    // when the count has reached min and min equals max, so min 2 and max 2
                    // completes on the second pick.
                    if (selectedCount >= selectNumMax)
                    {
                        return;
                    }
                    AddToList(dp);

                    if (selectedCount < selectNumMin)
                    {
                        return;
                    }

                    if (selectNumMin == selectNumMax)
                    {
                        SelectComplete();
                    }
                }
            }
        }

        public void OnClickPositionSlot(int position)
        {
            if (!CheckPositionSelectable(position))
            {
                TryCancelSelect();
                return;
            }

            // Clicking a picked position unpicks it. Otherwise it follows the same max, min and
            // auto-complete rule as a unit click.
            if (selectedPositionList.Exists(a => a.position == position))
            {
                selectedPositionList.RemoveAll(a => a.position == position);
            }
            else
            {
                if (selectedCount >= selectNumMax)
                {
                    return;
                }
                AddPositionToList(position);

                if (selectedCount < selectNumMin)
                {
                    return;
                }
                if (selectNumMin == selectNumMax)
                {
                    SelectComplete();
                }
            }
        }

        /// <summary>
        /// サーバからもらった情報に含まれるカードが居場所を持つかどうかを判定して、結果を返す
        /// permanentが必要なスペルに対して
        /// </summary>
        /// <returns></returns>
        private List<DrawCardInfo> FilterReceiveCardListWhereIsPermanent()
        {
            // A card counts as a unit when the battle data's selectable permanent list holds its
            // dcid. Order follows receiveCardList.
            List<DrawCardInfo> temp = new List<DrawCardInfo>();

            foreach (DrawCardInfo dci in receiveCardList)
            {
                if (scene.battleData.selectablePermanentList.Exists(a => a.dcid == dci.dcid))
                {
                    temp.Add(dci);
                }
            }

            return temp;
        }

        public bool CheckPositionSelectable(int position)
        {
            bool temp = false;
            foreach (PositionInfo pos in receivePositionList)
            {
                if (pos.position == position)
                {
                    temp = true;
                }
            }
            return temp;
        }

        public bool CheckSelectable(DrawnPermanent dp)
        {
            // In the select phase and when playing a card, a unit is a choice if its dcid was
            // received. Otherwise its pid must be listed as selectable, or, during attack
            // selection, its dcid must have been received.
            if (scene.bui.selectTiming == SelectTimingType.SelectPhase || scene.bui.selectTiming == SelectTimingType.PlayCard)
            {
                foreach (DrawCardInfo ci in receiveCardList)
                {
                    if (ci.dcid == dp.dcid)
                    {
                        return true;
                    }
                }
            }
            else
            {
                if (selectablePidList.Contains(dp.pid))
                {
                    return true;
                }

                if (scene.bui.selectSubTiming == SelectTimingType.Sub_SelectAttack)
                {
                    foreach (DrawCardInfo ci in receiveCardList)
                    {
                        if (dp.dcid == ci.dcid)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public bool CheckSelectable(DrawnCard dc)
        {
            foreach (DrawCardInfo ci in receiveCardList)
            {
                if (ci.dcid == dc.dcid)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 選んだカード、もしくはpidを補完する。
        /// </summary>
        /// <param name="dp"></param>
        public void AddToList(DrawnPermanent dp)
        {
            // The same timings as CheckSelectable store picks by dcid in selectedCardList. Others
            // store pids, checking only selectedPidList against the maximum.
            if (scene.bui.selectTiming == SelectTimingType.SelectPhase ||scene.bui.selectTiming == SelectTimingType.PlayCard)
            {
                if (selectedCount < selectNumMax)
                {
                    // Only dp.dcid is passed, and the other constructor arguments are 0.
                    selectedCardList.Add(new DrawCardInfo(0, dp.dcid, 0, 0));
                    dp.IsSelected = true;
                }
            }
            else
            {
                if (selectedPidList.Count < selectNumMax)
                {
                    selectedPidList.Add(dp.pid);
                    dp.IsSelected = true;
                }
            }
        }

        public void AddPositionToList(int position)
        {
            // Nothing is added once selectedCount reaches the maximum.
            if (selectedCount < selectNumMax)
            {
                selectedPositionList.Add(new PositionInfo(position));
            }

        }

        /// <summary>
        /// SelectPhase and PlayCard remove by dcid, matching how AddToList stores them; keep
        /// the two branches in step when changing either.
        /// </summary>
        public void RemoveFromList(DrawnPermanent dp)
        {
            if (scene.bui.selectTiming == SelectTimingType.SelectPhase || scene.bui.selectTiming == SelectTimingType.PlayCard)
            {
                selectedCardList.RemoveAll(a => a.dcid == dp.dcid);
            }
            else
            {
                selectedPidList.Remove(dp.pid);
            }
            dp.IsSelected = false;
        }

        public void OnClickConfirm()
        {
            // Only the select phase is confirmed by hand. Other timings complete from the click
            // handlers.
            if (scene.bui.selectTiming == SelectTimingType.SelectPhase)
            {
                SelectComplete();
            }

        }
        //カード一括使用
        public void CardSelectConfirm(List<int> dcidList)
        {
            // Adds the dcids picked on the card panel, then completes. They are not checked
            // against receiveCardList.
            foreach (int dcid in dcidList)
            {
                selectedCardList.Add(new DrawCardInfo(0, dcid, 0, 0));
            }
            SelectComplete();
        }

        /// <summary>
        /// 共通
        /// </summary>
        public void TryCancelSelect()
        {
            // Without the cancelable flag, clicks outside the choices do nothing.
            if (!isCancelable)
            {
                return;
            }
            scene.CancelSelectModeAndToMainPhase();
        }


        public void SelectComplete()
        {
            scene.bui.CardSelectConfirm();
        }

        public void UpdateGlowEffect()
        {
            // Redraws highlights in the select phase so that units picked since are left out.
            if (scene.bui.selectTiming == SelectTimingType.SelectPhase)
            {
                SelectPermanent();
            }
        }

        public void ClearList()
        {
            // Empties every list in place and resets the bounds and the side. The cancelable flag
            // is kept.
            selectablePidList.Clear();
            selectedPidList.Clear();
            receiveCardList.Clear();
            receivePositionList.Clear();
            selectedCardList.Clear();
            selectedPositionList.Clear();
            selectNumMin = 1;
            selectNumMax = 1;

            receiveTargetSide = 0;
        }
    }
}
