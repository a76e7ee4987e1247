/*
 * Lets the player tilt every OrbitJoint under the BoxController singleton by dragging on the
 * stage's default ground. Press and release events from the ground's UIEventTrigger start and stop
 * a drag. While a drag is active, each frame turns the horizontal mouse offset into a clamped
 * angle, and every frame copies that angle to all joints. Releasing tweens the angle back to zero,
 * and a new press cancels that tween and continues from the current angle.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zallezo {
	public class BattleOrbitController : MonoBehaviour {

		private BattleStage stage;

		private List<OrbitJoint> orbitList;

		// Must have UIEventTrigger Component in the Ground
		private UIEventTrigger groundTrigger;
		private int returnTweenId;

		private bool _isDragging;
		public bool isDragging {
			get {
				return _isDragging;
			}
			set {
				_isDragging = value;
			}
		}

		public float calcAngleRate = 0.1f;
		public float angleLimit = 45f;

		private Vector3 dragStartPos;
	
		public float orbitAngle;
		private float orbitAngleDiff;

		void Awake() {
			stage = gameObject.GetComponent<BattleStage>();
		}

		void Start () {
			InitOrbit();
			InitGroundEvent();
		}

		void InitOrbit() {
			orbitList = new List<OrbitJoint>(MonoBehaviourSingleton<BoxController>.Instance.gameObject.GetComponentsInChildren<OrbitJoint>());
		}
	
		void Update () {
			CheckEnabledOrbit();
			UpdateAngleInDrag();
			UpdateOrbit();
		}

		void CheckEnabledOrbit() {
			// If the stage disables orbiting during a drag, the drag is ended as if released, so
			// the angle eases back to zero.
			if (!stage.isEnabledOrbit && isDragging) {
				OnReleaseGround();
			}
		}

		void UpdateAngleInDrag() {
			if (!isDragging) {
				return;
			}
		
			// With rate 0.1, a base angle of 10 and a 600-pixel drag, the result is 70, which is
			// clamped to an angleLimit of 45.
			orbitAngle = (Input.mousePosition.x - dragStartPos.x) * calcAngleRate + orbitAngleDiff;
			if (orbitAngle > angleLimit) {
				orbitAngle = angleLimit;
			} else if (orbitAngle < -angleLimit) {
				orbitAngle = -angleLimit;
			}
		}

		void UpdateOrbit() {
			if (orbitList == null) {
				return;
			}

			foreach (OrbitJoint orbit in orbitList) {
				orbit.angle = orbitAngle;
			}
		}

		void OnPressGround() {
			if (!stage.isEnabledOrbit) return;

			isDragging = true;
			// Keeps the current angle as the base, so a new drag does not jump back to zero.
			orbitAngleDiff = orbitAngle;

			LeanTween.cancel(this.gameObject, returnTweenId);
			dragStartPos = Input.mousePosition;
		}

		void OnReleaseGround() {
			isDragging = false;
			returnTweenId = LeanTween.value(this.gameObject, orbitAngle, 0f, 1f).setOnUpdate((float val) => {
				orbitAngle = val;
			}).setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1).id;
		}

		void InitGroundEvent() {
			groundTrigger = stage.widgets.defaultGround.GetComponent<UIEventTrigger>();
			if(groundTrigger == null) return;

			EventDelegate.Add(groundTrigger.onPress, OnPressGround);
			EventDelegate.Add(groundTrigger.onRelease, OnReleaseGround);
		}

		void OnDestroy() {
			if(groundTrigger == null) return;

			EventDelegate.Remove(groundTrigger.onPress, OnPressGround);
			EventDelegate.Remove(groundTrigger.onRelease, OnReleaseGround);
		}
	}
}
