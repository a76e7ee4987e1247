/*
 * Manages the clickable position markers, target-area effects, per-permanent target particles and
 * negative-status markers drawn over the battle grid. Each slot is keyed by a two-digit code, side
 * times ten plus a place counted from 1. Slots are created under this object from slotPrefab and
 * found again by their GameObject name, so AddSlot, RemoveSlot and UpdateSlot must all use the
 * same code. Awake must run before any slot or particle call, because it creates the lists those
 * calls share. ShowArea records which area particle is current, and the press and release handlers
 * recolor only that one.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zallezo
{
    public class GridCharacterSlot : MonoBehaviour
    {
        /// <summary>
        /// Live slot objects, each named by its slot code; AddSlot refuses a code that is already
        /// here, so a code appears at most once.
        /// </summary>
        List<GameObject> listSlot;

        public GameObject slotPrefab;

        private BattleStage _battleStage;
        /// <summary>
        /// Fetched from the SubSceneManager singleton on first read and cached. While it is still
        /// null, every read tries the lookup again.
        /// </summary>
        public BattleStage battleStage {
            get {
                if (_battleStage == null) {
                    _battleStage = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.battleStage;
                }

                return _battleStage;
            }
        }



        public GameObject targetArea_Full;
        public GameObject targetArea_Your;
        public GameObject targetArea_Opponent;

        /// <summary>
        /// Particle of the area last shown by ShowArea; ChangeAreaColor does nothing while this is
        /// null.
        /// </summary>
        ParticleSystem currentAreaParticle;

        public GameObject targetParticlePrefab;
        List<GameObject> particleList;

        List<GameObject> listpositionStatusPrefab;
        public GameObject negative_YourVanguard;
        public GameObject negative_YourWingLeft;
        public GameObject negative_YourWingRight;
        public GameObject negative_YourRearLeft;
        public GameObject negative_YourRearRight;
        public GameObject negative_OpponentVanguard;
        public GameObject negative_OpponentWingLeft;
        public GameObject negative_OpponentWingRight;
        public GameObject negative_OpponentRearLeft;
        public GameObject negative_OpponentRearRight;

        /// <summary>
        /// Scratch field for ShowNegativePosition, cleared again for each entry.
        /// </summary>
        GameObject negativeParticle;


        /// <summary>
        /// Area start colors for the released and pressed states.
        /// </summary>
        public Color selectableColor;
        public Color pressedColor;

        void Awake ()
        {
            listSlot = new List<GameObject> ();
            particleList = new List<GameObject> ();
        }

        // Use this for initialization
        void Start ()
        {

        }

        /// <summary>
        /// Creates a slot for a code such as 23: the tens digit is the side and the units digit the
        /// place, so 23 gives sig 2 and part 3 and reads entry 2 of that side's position table.
        /// Codes below 10 and codes that already exist are ignored, and nothing happens while the
        /// battle stage is unavailable.
        /// </summary>
        public void AddSlot (int num)
        {
            if (battleStage == null) {
                return;
            }

            if (num < 10) {
                return;
            }

            GameObject target = listSlot.Find (x => x.name == num.ToString ());
            if (target != null) {
                // Already exist the slot.
                return;
            } else {
                target = NGUITools.AddChild (this.gameObject, slotPrefab);
                int sig = num / 10;
                int part = num - sig * 10;
                // The side is compared with the viewing player's own side, so one code can land on
                // either the near half or the far half of the grid.
                Vector3 position = (sig == battleStage.you.side ? PermanentPositionDefs.YourPosDefs : PermanentPositionDefs.OpponentPosDefs) [part - 1];
                target.transform.localPosition = position;
                // The name is the key that RemoveSlot and the duplicate check above search for.
                target.name = num.ToString ();

                PlaceMarker pm = target.GetComponent<PlaceMarker> ();
                // A click on the marker is passed to the battle stage along with the marker
                // itself.
                pm.onClickMarker = new System.Action<PlaceMarker> (battleStage.OnClickPositionSlot);
                listSlot.Add (target);
            }        
        }

        /// <summary>
        /// Removes the slot with this code; a code that has no slot is ignored.
        /// </summary>
        public void RemoveSlot (int num)
        {
            GameObject target = listSlot.Find (x => x.name == num.ToString ());
            if (target != null) {
                Destroy (target);
                listSlot.Remove (target);
            }
        }

        /// <summary>
        /// Destroy removes each object at the end of the frame, but the list is emptied at once.
        /// </summary>
        public void Flush ()
        {
            for (int i = 0; i < listSlot.Count; i++) {
                Destroy (listSlot [i]);
            }
            listSlot.Clear ();
        }


        /// <summary>
        /// Rebuilds all slots from the given positions. Ids 1 to 6 map to side 1 and ids 7 to 12 to
        /// side 2, with the place starting again at 1. For example, posId 3 gives num 1 and code
        /// 13, and posId 8 gives num 2 and code 20 + 8 − 6 = 22.
        /// </summary>
        public void UpdateSlot (List<PositionInfo> posList)
        {
            Flush ();
            for (int i = 0; i < posList.Count; i++) {
                int posId = posList [i].position;

                int num = (posId / 7) + 1;
                AddSlot (num * 10 + posId - (num - 1) * 6);
            }
        }

        /// <summary>
        /// Shows one target area and makes its particle the one recolored by press and release: 1
        /// is your half, 2 the opponent half, 3 the full field. The default 0 and any other value
        /// change nothing, and an area already showing is not hidden first.
        /// </summary>
        public void ShowArea (int side = 0)
        {
            switch (side) {
            case 0:
                break;
            case 1:
                currentAreaParticle = targetArea_Your.GetComponent<ParticleSystem> ();
                targetArea_Your.SetActive (true);
                break;
            case 2:
                currentAreaParticle = targetArea_Opponent.GetComponent<ParticleSystem> ();
                targetArea_Opponent.SetActive (true);
                break;
            case 3:
                currentAreaParticle = targetArea_Full.GetComponent<ParticleSystem> ();
                targetArea_Full.SetActive (true);
                break;
            }
        }

        /// <summary>
        /// Deactivates all three areas; currentAreaParticle still refers to the last area shown.
        /// </summary>
        public void HideArea ()
        {
            targetArea_Your.SetActive (false);
            targetArea_Opponent.SetActive (false);
            targetArea_Full.SetActive (false);
        }

        /// <summary>
        /// Turns a negative marker on for each entry with status 1 and off for any other status.
        /// When y_side is 1, positions 1 to 5 are the Your markers and 7 to 11 the Opponent
        /// markers; otherwise the halves swap, so position 1 lights negative_OpponentVanguard.
        /// Markers whose positions are not in the list keep their current state.
        /// </summary>
        public void ShowNegativePosition (List<PositionInfo> positionList, int y_side)
        {
            if (positionList == null) {
                return;
            }
            // The field is cleared for each entry, so an unmatched position (6, 12 or out of range)
            // changes no marker.
            foreach (PositionInfo p in positionList) {
                negativeParticle = null;
                if (y_side == 1) {
                    switch (p.position) {
                    case 1:
                        negativeParticle = negative_YourVanguard;
                        break;
                    case 2:
                        negativeParticle = negative_YourWingLeft;
                        break;
                    case 3:
                        negativeParticle = negative_YourWingRight;
                        break;
                    case 4:
                        negativeParticle = negative_YourRearLeft;
                        break;
                    case 5:
                        negativeParticle = negative_YourRearRight;
                        break;
                    case 7:
                        negativeParticle = negative_OpponentVanguard;
                        break;
                    case 8:
                        negativeParticle = negative_OpponentWingLeft;
                        break;
                    case 9:
                        negativeParticle = negative_OpponentWingRight;
                        break;
                    case 10:
                        negativeParticle = negative_OpponentRearLeft;
                        break;
                    case 11:
                        negativeParticle = negative_OpponentRearRight;
                        break;
                    }
                    if (negativeParticle != null) {
                        if (p.status == 1) {
                            negativeParticle.SetActive (true);
                        } else {
                            negativeParticle.SetActive (false);
                        }
                    }
                } else {
                    switch (p.position) {
                    case 1:
                        negativeParticle = negative_OpponentVanguard;
                        break;
                    case 2:
                        negativeParticle = negative_OpponentWingLeft;
                        break;
                    case 3:
                        negativeParticle = negative_OpponentWingRight;
                        break;
                    case 4:
                        negativeParticle = negative_OpponentRearLeft;
                        break;
                    case 5:
                        negativeParticle = negative_OpponentRearRight;
                        break;
                    case 7:
                        negativeParticle = negative_YourVanguard;
                        break;
                    case 8:
                        negativeParticle = negative_YourWingLeft;
                        break;
                    case 9:
                        negativeParticle = negative_YourWingRight;
                        break;
                    case 10:
                        negativeParticle = negative_YourRearLeft;
                        break;
                    case 11:
                        negativeParticle = negative_YourRearRight;
                        break;
                    }
                    if (negativeParticle != null) {
                        if (p.status == 1) {
                            negativeParticle.SetActive (true);
                        } else {
                            negativeParticle.SetActive (false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Confirms the card selection. The click is ignored during a tutorial whose first step has
        /// targetType 1 and a nonzero targetValue. When tutorialFlag is 1, the step list must hold
        /// at least one entry, because index 0 is read.
        /// </summary>
        public void OnClickArea ()
        {
            if (MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo.tutorialFlag == 1 && battleStage.widgets.currentTutorialInfoList [0].targetType == 1
                && battleStage.widgets.currentTutorialInfoList [0].targetValue != 0) {
                return;
            }
            battleStage.bui.CardSelectConfirm ();
        }

        public void OnPressArea ()
        {
            ChangeAreaColor (pressedColor);
        }

        public void OnReleaseArea ()
        {
            ChangeAreaColor (selectableColor);
        }

        /// <summary>
        /// Changes the start color of the current area particle, so only particles emitted after
        /// this take the new color.
        /// </summary>
        void ChangeAreaColor (Color col)
        {
            if (currentAreaParticle == null) {
                return;
            }
            currentAreaParticle.startColor = col;
        }

        /// <summary>
        /// Spawns one target particle per permanent at that permanent's local position and keeps it
        /// for HideParticles. Calling this again without hiding first adds more particles on top.
        /// </summary>
        public void ShowParticles (List<DrawnPermanent> dpList)
        {
            foreach (var e in dpList) {
                GameObject tmp = NGUITools.AddChild (this.gameObject, targetParticlePrefab);
                tmp.transform.localPosition = e.transform.localPosition;
                particleList.Add (tmp);
            }
        }

        public void HideParticles ()
        {
            foreach (var e in particleList) {
                GameObject.Destroy (e);
            }
            particleList.Clear ();
        }

        /// <summary>
        /// Clears slots, areas and target particles; the negative markers are left as they are.
        /// </summary>
        public void ResetAll ()
        {
            Flush ();
            HideArea ();
            HideParticles ();
        }

        /// <summary>
        /// Turns off all ten negative markers, whatever ShowNegativePosition last set.
        /// </summary>
        public void ResetNegativeParticle ()
        {
            negative_YourVanguard.SetActive (false);
            negative_YourWingLeft.SetActive (false);
            negative_YourWingRight.SetActive (false);
            negative_YourRearLeft.SetActive (false);
            negative_YourRearRight.SetActive (false);
            negative_OpponentVanguard.SetActive (false);
            negative_OpponentWingLeft.SetActive (false);
            negative_OpponentWingRight.SetActive (false);
            negative_OpponentRearLeft.SetActive (false);
            negative_OpponentRearRight.SetActive (false);
        }
    }
}
