/*
 * Places an effect object on a drawn permanent and, each late frame, keeps it there and draws a
 * line from it to a second permanent. Init must come first: it sets the base and turns
 * autoTracking off, so following the base needs autoTracking set afterwards. SetTarget supplies
 * the line's end, and Play starts the particles and can drop a collider.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo {
	public class DirectionObject : MonoBehaviourExtends {

		public List<ParticleSystem> partList = new List<ParticleSystem>();
		public List<LineRenderer> lineList = new List<LineRenderer>();
		public float duration = 0.3f;

		protected DrawnPermanent _basePermanent;
		protected DrawnPermanent _targetPermanent;

		public bool autoTracking;

		public delegate void OnComplete();
		public OnComplete callback;



		public Collider downCollider;
		private Vector3 initPosition;
		private float targetPosition;

		/// <summary>
		/// LateUpdate runs after all Update calls, so the line and tracking use positions already
		/// moved this frame.
		/// </summary>
		public virtual void LateUpdate()
		{
			if (_targetPermanent != null && lineList.Count > 0) {
				UpdateLine();
			}
						
			if (_basePermanent != null && autoTracking) {
				UpdateTracking();
			}
		}

		public virtual void Play()
		{
			foreach (ParticleSystem pr in partList) {
				pr.Play ();
			}
			// The collider is placed at y 0, then after 0.8 seconds tweened down to y -0.3 over 3
			// seconds.
			if(downCollider != null){
				initPosition = downCollider.gameObject.transform.position;
				initPosition.y=0;
				targetPosition=-0.3f;
				downCollider.gameObject.transform.position = initPosition;
				LeanTween.delayedCall (0.8f,()=>{
					LeanTween.moveY ( downCollider.gameObject, targetPosition,3f);
				});
			}
		}

		public virtual void Init(DrawnPermanent dp)
		{
			autoTracking = false;
			Vector3 pos = dp.gameObject.transform.position;
			gameObject.transform.position = new Vector3( pos.x, pos.y + 0.01f, pos.z);
			_basePermanent = dp;
		}
		public virtual void SetTarget(DrawnPermanent dp)
		{
			_targetPermanent = dp;
		}

		protected virtual void UpdateLine()
		{
			LineRenderer lr = lineList[ 0 ];

			lr.SetPosition(
				0,
				gameObject.transform.position + new Vector3( 0, 0.001f, 0)
			);
			lr.SetPosition(
				1,
				_targetPermanent.gameObject.transform.position + new Vector3( 0, 0.001f, 0)
			);
		}

		protected virtual void UpdateTracking()
		{
			gameObject.transform.position = _basePermanent.gameObject.transform.position;
		}
	}
}
