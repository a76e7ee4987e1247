/*
 * Highlights permanents on the 3D stage for target and guard selection and clears those
 * highlights. It keeps the BattleStage and its widgets from construction and reads side numbers,
 * stage3D and battleData through the scene on each access. Glow is applied with
 * stage3D.SetMaterial and a rim material type. Guard markers are shield objects placed under
 * guardParent and destroyed by both Hide methods.
 */
using UnityEngine;
using System.Collections.Generic;
using Zallezo;

namespace Zallezo
{
    public class BattleStageUtil
    {
        public BattleStage          scene;
        public BattleStage.Widgets  widgets;

        public BattleStageUtil(BattleStage scene)
        {
            this.scene = scene;
            this.widgets = this.scene.widgets;
        }

        public int y_side { get { return scene.you.side; } }
        public int o_side { get { return scene.opponent.side; } }
        public StageController3D stage3D { get { return scene.stage3D; } }
        public BattleStageData battleData { get { return scene.battleData; } }

        public void ShowPermanentGlow(List<int> pidList)
        {
            stage3D.SetMaterial(battleData.GetPermanentList(pidList), RimMatType.Selectable);
        }

        public void ShowPermanentGuard(List<int> pidList)
        {
            List<DrawnPermanent> permanents = battleData.GetPermanentList(pidList);
            Vector3 vec = Vector3.zero;
            // Each permanent needs a CapsuleCollider. The offset accumulates across the loop: y is
            // the top of the current collider's bounds, and z drops by 0.04 per shield, so the
            // third shield is offset by -0.12.
            foreach (DrawnPermanent p in permanents)
            {
                GameObject shield = NGUITools.AddChild(scene.widgets.guardParent, scene.widgets.shieldPrefab);
                CapsuleCollider c = p.GetComponent<CapsuleCollider>();
                vec.y = c.bounds.max.y;
                vec.z -= 0.04f;
                shield.transform.Rotate(-90,-180,0);
                shield.GetComponent<TargetTracking>().SetTarget(p.GetComponent<CapsuleCollider>(), vec);
            }
            stage3D.SetMaterial(permanents, RimMatType.GuardSelectable);
        }

        public bool ShowGuardGlow(DrawnPermanent selectedPermanent)
        {
            var guardList = new List<DrawnPermanent>();
            int selfPos = selectedPermanent.currentParam.position;
            // Positions 4, 5, 10 and 11 add the local champion as a guard candidate. Other
            // candidates are the player's own type-1 permanents, except the selected one, that
            // pass CheckPositionInStair.
            if(selfPos == 4 || selfPos == 5 || selfPos == 10 || selfPos == 11){
                guardList.Add(scene.you.champion);
            }
            guardList.AddRange(scene.you.permanents.FindAll(a =>
                a.permanentType == 1 &&
                a.pid != selectedPermanent.pid &&
                GameUtil.CheckPositionInStair(selectedPermanent.currentParam.position, a.currentParam.position)));
            // Returns whether any guard candidate was highlighted.
            if (guardList.Count > 0) {
                stage3D.SetMaterial(guardList, RimMatType.GuardSelectable);
                return true;
            }
            return false;
        }
        public void HidePermanentGlowExcludeSelected()
        {
            // Any exception ends the remaining steps without notice. This differs from
            // HideAllPermanentGlow only in which stage3D removal method it calls; IsSelected is
            // still cleared on every permanent.
            try {
                stage3D.RemoveMaterialsExcludeSelected();
                foreach (Transform t in scene.widgets.guardParent.transform) {
                    GameObject.Destroy(t.gameObject);
                }
            
                foreach (DrawnPermanent d in scene.battleData.GetAllPermanents()) {
                    d.IsSelected = false;
                }
            } catch (System.Exception) {
            }

        }

        public void HideAllPermanentGlow()
        {
            try {
                stage3D.RemoveAllMaterials();
                foreach (Transform t in scene.widgets.guardParent.transform) {
                    GameObject.Destroy(t.gameObject);
                }
                foreach (DrawnPermanent d in scene.battleData.GetAllPermanents()) {
                    d.IsSelected = false;
                }
            } catch (System.Exception) {
            }
        }
    }
}
