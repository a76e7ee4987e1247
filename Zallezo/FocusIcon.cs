/*
 * Shows a spinning marker that visits a queue of targets one after another and hides itself when
 * the queue runs dry. SetTargetList appends targets and reactivates the object. Each Update then
 * picks the current target, turns the marker and places it above that target.
 */
using System.Collections.Generic;
using UnityEngine;

//攻撃エフェクトとかのターゲットごとのビヘイビア
namespace Zallezo {
	public class FocusIcon : MonoBehaviourExtends {

		public float TimeToNext = 0.2f;
		public float TimeToDisable = 1f;

		float timer = 0;

		List<FocusTargetInfo> targetList = new List<FocusTargetInfo>();

		FocusTargetInfo currentTargetInfo = new FocusTargetInfo();

		public void Update()
		{
			UpdateTarget();
			UpdateRotation();
			UpdatePosition();
		}

		private void UpdateTarget()
		{
			if ( currentTargetInfo.target == null)
			{
				if (targetList.Count == 0) {
					return;
				}

				currentTargetInfo = targetList[0];
				targetList.Remove(currentTargetInfo);
			}
			
			// Trace with three queued targets: the first is taken at once and the second after
			// just over 0.2 seconds. The third follows 0.2 seconds later. With nothing left, the
			// timer passes TimeToDisable one second after that, so the marker clears its target
			// and deactivates.
			timer += Time.deltaTime;


			if (timer > TimeToNext && targetList.Count > 0) { 
				currentTargetInfo = targetList[0];
				targetList.Remove(currentTargetInfo);
				timer = 0;
			}

			if (timer > TimeToDisable) {
				timer = 0;
				currentTargetInfo.target = null;
				gameObject.SetActive(false);
			}
		}

		private void UpdatePosition()
		{
			if (currentTargetInfo.target == null) {
				return;
			}

			if (currentTargetInfo.targetType == 0) 
			{
				gameObject.transform.position 
					= currentTargetInfo.target.transform.position + (Vector3.up * 0.1f);
			}
			else if (currentTargetInfo.targetType == 1) 
			{
				gameObject.transform.position 
					= currentTargetInfo.target.transform.position + (Vector3.up * 0.03f);
			}

		}

		private void UpdateRotation()
		{
			gameObject.transform.Rotate( 0, Time.deltaTime * 360.0f, 0 );
		}

		public void SetTargetList( List<FocusTargetInfo> list)
		{
			targetList.AddRange( list );
			gameObject.SetActive(true);
		}

		//フォーカス対象情報
		public class FocusTargetInfo {
			
			public GameObject target;
			public int targetType;
			
			public FocusTargetInfo(){
				
			}
		}
	}
}
