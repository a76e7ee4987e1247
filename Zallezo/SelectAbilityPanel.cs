/*
 * Shows up to three ability buttons beside a unit on the battle stage and passes the chosen one to
 * the battle UI. Show finds the unit by pid and projects the top of its capsule collider from the
 * game camera into the UI camera's space. It then lays the slots out side by side, fills in each
 * ability's cost and enabled state, and fades the panel in. OnClickAbilityButton sends the pid
 * stored by Show with the clicked slot's abilityId, so SetSceneWorker and then Show must run
 * before a click means anything.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo
{
    public class SelectAbilityPanel : MonoBehaviourExtends
    {
        /// <summary>
        /// Set by SetSceneWorker. Show reads battle data and tutorial state from it, and the click
        /// handler sends through its bui.
        /// </summary>
        public BattleStage scene;

        /// <summary>
        /// Show always touches indices 0 to 2, so the array needs three entries with every part
        /// assigned.
        /// </summary>
        public AbilityContainer[] containers = new AbilityContainer[3];

        /// <summary>
        /// Seconds for the alpha fade, used both to show and to hide the panel.
        /// </summary>
        public float abilityPanelDuration = 0.5f;

        /// <summary>
        /// Pid of the unit whose abilities are on show. It is sent with the chosen abilityId on
        /// click.
        /// </summary>
        public int selectedPid;

        /// <summary>
        /// Both cameras are looked up again on every Show, from the layer of the unit and of this
        /// panel.
        /// </summary>
        private Camera mGameCam;
        private Camera mUICam;

        /// <summary>
        /// One button slot. Show sets its widget's alpha and position, its cost label and icon, its
        /// enabled state and the ability id it sends.
        /// </summary>
        [Serializable]
        public class AbilityContainer
        {
            public UIWidget widget;
            public UILabel info;
            public UIButton button;
            public UISprite Icon;
            public UILabel num;
            public UISprite selectableSprite;
            public int abilityId;
        }

        public void SetSceneWorker(BattleStage scene)
        {
            this.scene = scene;
        }

        /// <summary>
        /// Only tweens the panel's alpha to 1 or 0. The object stays active while hidden.
        /// </summary>
        public void SetPanelActive(bool b)
        {
            if (b)
            {
                TweenAlpha.Begin(this.gameObject, abilityPanelDuration, 1.0f);
            }
            else
            {
                TweenAlpha.Begin(this.gameObject, abilityPanelDuration, 0.0f);
            }
        }

        public void ClosePanel()
        {
            SetPanelActive(false);
        }

        public void Show(int pid, List<AbilityInfo> abilityList)
        {
            // An empty list returns before anything changes, so buttons from an earlier Show stay
            // as they were.
            if (abilityList.Count == 0)
            {
                return;
            }

            selectedPid = pid;

            // All slots are hidden first, so slots the loop does not reach stay invisible when
            // fewer than three abilities are given.
            for (int i = 0; i < 3; i++)
            {
                containers[i].widget.alpha = 0.0f;
            }

            int containerNo = 0;

            DrawnPermanent dp = scene.battleData.GetPermanent(pid);

            // Without the permanent there is nothing to place the buttons beside.
            if (dp == null)
            {
                return;
            }

            if (dp != null)
            {
                // Each camera comes from the layer of its own object, so the unit and the panel
                // can be drawn by different cameras.
                mGameCam = NGUITools.FindCameraForLayer(dp.gameObject.layer);
                mUICam = NGUITools.FindCameraForLayer(this.gameObject.layer);
            }

            foreach (AbilityInfo ai in abilityList)
            {
                // The anchor point is the same for every ability. Only containerNo changes the x
                // offset below.
                var ngui_pos = mGameCam.WorldToViewportPoint(dp.transform.position);

                var col = dp.GetComponent<CapsuleCollider>();
                var range = col.bounds;

                // Viewport y is taken from the collider's top at the unit's x and z, so the
                // buttons sit above the unit. z is pushed out by the collider's half depth.
                ngui_pos.z += range.extents.z;
                ngui_pos.y = mGameCam.WorldToViewportPoint(new Vector3(dp.transform.position.x, range.max.y, dp.transform.position.z)).y;

                var vec = mUICam.ViewportToWorldPoint(ngui_pos);

                // Each slot moves 0.2 units to the right. The third slot (containerNo 2) sits at
                // +0.4. z is flattened to 0.
                vec.x = (vec.x + 0.2f * containerNo);
                vec.y = (vec.y) ;
                vec.z = 0;

                containers[containerNo].widget.gameObject.transform.position = vec;

                // When the current tutorial step targets an ability, the arrow moves to each slot
                // in turn. It ends 0.15 units above the last slot placed.
                if (scene.binfo.tutorialFlag == 1 && scene.widgets.currentTutorialInfoList[0].targetType == TutorialController.TargetType.TutorialAbility)
                {
                    MonoBehaviourSingleton<TutorialController>.Instance.DeleteBattleTarget();
                    MonoBehaviourSingleton<TutorialController>.Instance.SetArrowPosition(containers[containerNo].widget.gameObject.transform.position + Vector3.up * 0.15f, false);
                    MonoBehaviourSingleton<TutorialController>.Instance.ArrowActiveChange(true);
                }

                // Mana cost wins, so an ability with both costs shows only mana. With neither
                // cost, the label and icon keep what the slot showed before.
                if (ai.manaCost > 0)
                {
                    containers[containerNo].num.text = ai.manaCost.ToString();
                    containers[containerNo].Icon.spriteName = "stats_icon_mana";
                }
                else if (ai.healthCost > 0)
                {
                    containers[containerNo].num.text = ai.healthCost.ToString();
                    containers[containerNo].Icon.spriteName = "stats_icon_defence";
                }

                containers[containerNo].widget.alpha = 1.0f;
                containers[containerNo].abilityId = ai.abilityId;
                // A disabled ability is still shown, but it cannot be pressed and loses its
                // selectable sprite.
                containers[containerNo].button.isEnabled = ai.enabled == 1;
                containers[containerNo].selectableSprite.gameObject.SetActive(ai.enabled == 1);

                containerNo++;

                // Abilities past the third are ignored.
                if (containerNo > 2)
                {
                    break;
                }
            }

            if (containerNo > 0)
            {
                SetPanelActive(true);
            }
        }

        /// <summary>
        /// Button numbers are 1-based: 1 maps to containers[0]. Values below 1 or above the array
        /// length do nothing.
        /// </summary>
        public void OnClickAbilityButton(int buttonNo)
        {
            if (buttonNo < 1 || containers.Length < buttonNo)
            {
                return;
            }

            AbilityContainer ac = containers[buttonNo - 1];

            scene.bui.SendAbilityPlay(selectedPid, ac.abilityId);
        }
    }
}
