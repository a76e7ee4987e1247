/*
 * Builds a scrolling NGUI grid of replay rows from the ApplicationModel's replayInfo array. Init
 * stores the isQuestShowBtn flag and runs CreateGrid, which only waits one frame. DrawReplay then
 * adds one ReplayPrefab child per entry through DrawQuest and lays out the grid. ClearGrid removes
 * every child of the grid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zallezo;
using Zallezo.data;
using Zallezo.ProtocolService;

namespace Zallezo {
	
	public class BattleReplayManager : MonoBehaviour {
    	public delegate void OnInitDone(int num);
		
		public GameObject ReplayPrefab;
		
		private bool isQuestShowBtn;
		
		public UIGrid gridReplay;
		public UIScrollBar scrollBar;
		public OnInitDone onInitDone ;

		void Awake () {
			
		}
		
		/// <summary>
		/// The isQuestShowBtn argument is stored in the field that DrawQuest passes on.
		/// </summary>
		public IEnumerator Init (bool isQuestShowBtn) {
			this.isQuestShowBtn = isQuestShowBtn;
			yield return base.StartCoroutine(CreateGrid());
		}
		
		public IEnumerator CreateGrid () {
			yield return 0;
		}
		
		
		public void DrawReplay () { 
			ReplayInfo[] infos = MonoBehaviourSingleton<ApplicationModel>.Instance.replayInfo;
			for(int i=0; i<infos.Length; i++) {
				DrawQuest(infos[i]);
			}
			
			// Layout runs once after all rows exist, and then the scroll view is moved back to its
			// start.
			gridReplay.Reposition ();
			gridReplay.gameObject.GetComponent<UIScrollView> ().ResetPosition();
			
			scrollBar.value = 0.001f;
		}
		
		public void DrawQuest (ReplayInfo replayInfo) {
			GameObject objCollection = NGUITools.AddChild(gridReplay.gameObject, ReplayPrefab);
			objCollection.transform.parent = gridReplay.transform;  
			ReplayElement replay = objCollection.GetComponent<ReplayElement>();
			// Each row reads the flag stored by Init, so Init must run before DrawReplay.
			replay.Init(replayInfo, isQuestShowBtn);
		}
		
		//////////////////////////////////
		// Clear List Data to Grid
		public void ClearGrid (){
			GameUtil.RemoveAllChild(gridReplay.transform);
		}
		
		public void OnReceiveResponseError (ProtocolServiceBase service) {
			Debug.Log("OnReceiveResponseError");
		}
	}
	
}
