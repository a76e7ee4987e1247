/*
 * Maps an attack's attacker and blocker positions to the transform where the attack lands. The
 * blocker's side selects one of two serialized Place sets, and both positions are folded into the
 * range 1 to 6. The blocker position then picks the slot, and the front vanguard slot is split
 * further by attacker position.
 */
using UnityEngine;
using System;

namespace Zallezo {
	public class BattlePlaceHolder : MonoBehaviour {

		private BattleStage _stage;
		public BattleStage stage {
			get {
				if (_stage == null) {
					// Looked up on first access through the SubSceneManager singleton, then
					// cached.
					_stage = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.battleStage;
				}
				return _stage;
			}
		}

		[Serializable]
		public class Place {
			public GameObject vanguardFront;
			public GameObject vanguardLeft;
			public GameObject vanguardRight;
			public GameObject leftWing;
			public GameObject rightWing;
			public GameObject leftRear;
			public GameObject rightRear;
			public GameObject aspiroi;
		}

		public Place yourAttackedPlace;
		public Place opponentAttackedPlace;

		public Transform GetAttackTransform(int attackerPos, int blockerPos, int blockerSide) {
			Place blockerPlace = blockerSide == stage.you.side ? yourAttackedPlace : opponentAttackedPlace;

			// Folds positions cyclically, so 7 becomes 1 and 12 becomes 6. A 0 stays 0 because C#
			// keeps the sign of the remainder, so a blocker at 0 reaches the final fallback.
			attackerPos = ((attackerPos - 1) % 6 + 1);
			blockerPos = ((blockerPos - 1) % 6 + 1);

			if (blockerPos == 1) {
				// Attacker 1 hits vanguardFront, attackers 3 and 5 use vanguardLeft, and any other
				// attacker position uses vanguardRight.
				if (attackerPos == 1) {
					return blockerPlace.vanguardFront.transform;
				} else if (IsRightPosition(attackerPos)) {
					return blockerPlace.vanguardLeft.transform;
				} else {
					return blockerPlace.vanguardRight.transform;
				}
			} else if (blockerPos == 2) {
				return blockerPlace.leftWing.transform;
			} else if (blockerPos == 3) {
				return blockerPlace.rightWing.transform;
			} else if (blockerPos == 4) {
				return blockerPlace.leftRear.transform;
			} else if (blockerPos == 5) {
				return blockerPlace.rightRear.transform;
			} else if (blockerPos == 6) {
				return blockerPlace.aspiroi.transform;
			} else {
				return blockerPlace.vanguardLeft.transform;
			}
		}

		private bool IsRightPosition(int pos) {
			return pos == 3 || pos == 5 ? true : false;
		}

	}
}
