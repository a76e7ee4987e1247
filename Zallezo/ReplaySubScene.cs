/*
 * The sub-scene form of the replay list. Start disables Play and requests every replay, and All
 * and Mine ask again with allFlag 1 or 0. Each ReplayListService response rebuilds the grid with
 * at most 50 ReplayListElement rows. Clicking a row stores its ReplayInfo in selectedInfo, moves
 * the glow to that row and enables Play. The back handler returns to the MainMenu sub-scene.
 */
using System;
using Zallezo;
using Zallezo.data;
using Zallezo.ProtocolService;
using System.Collections.Generic;
using System.Diagnostics;

namespace Zallezo {
	public class ReplaySubScene : SubScene {
		
		[Serializable]
		public class Prefabs
		{
			public UnityEngine.GameObject replayElement;
		}
		public Prefabs prefabs;
		[Serializable]
		public class Widgets
		{
			public UIGrid replayGrid;
			public UIScrollView replayScroll;
			public UIButton playButton;
		}
		public Widgets widgets;
		
		
		public ReplayInfo selectedInfo;
		
		public List<ReplayListElement> replayElementList = new List<ReplayListElement>();

		private static readonly int ListMaxNUM = 50;
		
		public override void Start(){
			base.Start();
			// Play stays disabled until a row has been clicked.
			widgets.playButton.isEnabled = false;
			GetListRequest(1);
		}
		
		public void onClickGoMenu(){
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.MainMenu, 0.5f);
		}
		
		public void OnClickAllButton() {
			GetListRequest(1);
		}
		
		public void OnClickMineButton() {
			GetListRequest(0);
		}
		
		public void onClickGoBattle(){
		}
		
		
		/// <summary>
		/// Fills the grid with 20 local entries and makes no server call.
		/// </summary>
		public void DummyRequest () {
			List<ReplayInfo> rinfoList = new List<ReplayInfo>();
			for(int i=0;i<20;i++){
				ReplayInfo rinfo = new ReplayInfo();
				rinfo.replayURL = "url:" + i.ToString();
				rinfo.enemyName = "name1:" + i.ToString();
				rinfo.enemyName = "name2:" + i.ToString();
				rinfoList.Add(rinfo);
			}
			UpdateReplayList(rinfoList.ToArray());
		}
		
		
		public void GetListRequest (int allFlag=0) {
			ReplayListService service = new ReplayListService();
			service.request.allFlag = allFlag;
			service.onReceiveResponse += OnReceiveResponse;
			service.onReceiveResponseError += OnReceiveResponseError;
			ProtocolManager.Request(service);
		}
		
		
		public void OnReceiveResponse (ProtocolServiceBase service) {
			
			// Only a ReplayListService.Response updates the grid, and any other type is ignored.
			if(service.responseObject is ReplayListService.Response) {
				ReplayListService.Response response = (ReplayListService.Response)service.responseObject;
				Debug.Log("ProtocolService.LoginService.Response result=" + response.result);
				UpdateReplayList(response.replayInfoList);
			}
		}
		
		public void OnReceiveResponseError (ProtocolServiceBase service) {
			Debug.Log("OnReceiveResponseError");
		}
		
		public void UpdateReplayList (ReplayInfo[] infoList) {
			
			// Rows are unsubscribed and destroyed before the list is cleared. selectedInfo and
			// Play are left as they were.
			foreach(ReplayListElement item in this.replayElementList){
				item.drawnCommonEvent -= OnMouseActionOnElement;
				NGUITools.Destroy(item.gameObject);
			}
			replayElementList.Clear();
			
			// cnt counts down from 50, so a response with 60 entries makes 50 rows.
			int cnt = ListMaxNUM;
			foreach(ReplayInfo item in infoList) {
				UnityEngine.GameObject obj = NGUITools.AddChild(widgets.replayGrid.gameObject, prefabs.replayElement);
				ReplayListElement replay = obj.GetComponent<ReplayListElement>();
				replay.SetInfo(item);
				replay.drawnCommonEvent += new DrawnCommon.EventHandler(OnMouseActionOnElement);
				replayElementList.Add(replay);
				cnt --;
				if(cnt <= 0){
					break;
				}
			}

			widgets.replayGrid.Reposition();
			widgets.replayScroll.ResetPosition();
			widgets.replayScroll.UpdateScrollbars();
		}
		
		public void OnMouseActionOnElement (System.Object sender, DrawnCommonEventArgs e) {
			// Only events carrying a ReplayListElement change the selection.
			if(!(e.data is ReplayListElement)) {
				return;
			}
			
			ReplayListElement item = e.data as ReplayListElement;
			
			selectedInfo = item.replayInfo;
			
			// All rows lose their glow first, so only the clicked row stays lit.
			HideAllGlow();
			item.SetGlow(true);
			widgets.playButton.isEnabled = true;
		}
		
		public void HideAllGlow(){
			foreach(ReplayListElement item in this.replayElementList){
				item.SetGlow(false);
			}
		}
	}
}
