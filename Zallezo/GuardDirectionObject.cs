/*
 * Draws a chain between two permanents, showing pieces only up to the distance between them. Play
 * needs SetTarget first: it measures that distance, and a coroutine switches pieces on one every
 * 0.01 seconds. Once that finishes, UpdateLine turns the object toward the target each frame and
 * shows just the pieces within the current distance.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

namespace Zallezo {
	public class GuardDirectionObject : DirectionObject
	{
		public Animator fracAnim;
		public List<GameObject> chainObjList=new List<GameObject>();
		bool alreadyPlay=false;
		float chainRange = 0;
		public override void LateUpdate()
		{
			if (_targetPermanent != null ) {
				UpdateLine();
			}
			
			if (_basePermanent != null && autoTracking) {
				UpdateTracking();
			}
		}
		public override void Init(DrawnPermanent dp)
		{
			base.Init (dp);
			foreach (GameObject chainObj in chainObjList) {
				chainObj.SetActive (false);
			}
		}
		public override void Play()
		{
			chainRange=Vector3.Distance( this.transform.position, this._targetPermanent.transform.position ) ;
			StartCoroutine (CoGenerateChain ());
		}
		IEnumerator CoGenerateChain(){
			foreach (GameObject chainObj in chainObjList) {
				// The list is sorted by ascending local x, so the first piece past the range ends
				// the reveal. With range 0.25 and pieces at 0.1, 0.2 and 0.3, only the first two
				// appear.
				if (chainObj.transform.localPosition.x > chainRange) {
					break;
				}
				chainObj.SetActive (true);
				yield return new WaitForSeconds (0.01f);
			}
			alreadyPlay = true;
		}

		protected override void UpdateLine()
		{
			transform.LookAt (this._targetPermanent.transform);
			chainRange=Vector3.Distance( this.transform.position, this._targetPermanent.transform.position ) ;
			if (!alreadyPlay)return;
			foreach (GameObject chainObj in chainObjList) {
				if (chainObj.transform.localPosition.x > chainRange) {
					chainObj.SetActive (false);
				}else{
					chainObj.SetActive (true);
				}
			}
		}
		public void CrashChain(){
			fracAnim.enabled=true;
		}

		/// <summary>
		/// Editor menu action that rebuilds chainObjList from every descendant, at any depth, whose
		/// name contains the fragment name. It sorts them by local x, as the reveal needs.
		/// </summary>
		[ContextMenu ("InitChainList")]
		public void InitChainList()
		{
			List<GameObject> itemList = new List<GameObject>();

			foreach (Transform obj in GetTransformFamily(this.transform)) {
				if(!obj.gameObject.name.Contains("chain001_frag")){continue;}
				itemList.Add(obj.gameObject);
			}

			//昇順にソートします
			itemList.Sort(delegate(GameObject a, GameObject b) {
				return a.transform.localPosition.x-b.transform.localPosition.x > 0 ? 1 : -1;
			});

			this.chainObjList = itemList;
		}

		List<Transform> GetTransformFamily( Transform base_tr )
		{
			List<Transform> traArray = new List<Transform>();
			
			foreach (Transform obj in base_tr)
			{
				traArray.Add(obj);
				traArray.AddRange(GetTransformFamily(obj) );
			}
			return traArray;
		}

	}
}
