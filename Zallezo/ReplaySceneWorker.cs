/*
 * The replay selection scene. Start disables Play and requests every replay. The All and Mine
 * buttons ask again with allFlag 1 or 0. Each list response rebuilds the grid through
 * UpdateReplayList, and each row's click event goes to OnMouseActionOnElement. That handler
 * records selectedInfo, moves the glow to the clicked row and enables Play. Play downloads the
 * chosen replay in CoLoadReplayFile, writes it into the shared BattleInfo and switches to the
 * BattleLoading scene.
 */
using System;
using Zallezo;
using Zallezo.data;
using Zallezo.ProtocolService;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using LitJson;

namespace Zallezo {
	public class ReplaySceneWorker : SceneWorker {
		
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

		/// <summary>
		/// The most rows UpdateReplayList creates for one response.
		/// </summary>
		private static readonly int ListMaxNUM = 50;
		
		public override void Start(){
			base.Start();
			// Play stays disabled until a row is clicked, so selectedInfo is set before
			// onClickGoBattle reads replayURL.
			widgets.playButton.isEnabled = false;
			GetListRequest(1);
		}
		
		public void onClickGoMenu(){			
			MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene(ScenePattern.Menu);
		}
		
		public void OnClickAllButton() {
			GetListRequest(1);
		}
		
		public void OnClickMineButton() {
			GetListRequest(0);
		}
		
		public void onClickGoBattle(){
			StartCoroutine(CoLoadReplayFile(selectedInfo.replayURL));
		}
		
		
		/// <summary>
		/// Fills the grid with 20 entries that have only replayURL set, with no server call.
		/// </summary>
		public void DummyRequest () {
			List<ReplayInfo> rinfoList = new List<ReplayInfo>();
			for(int i=0;i<20;i++){
				ReplayInfo rinfo = new ReplayInfo();
				rinfo.replayURL = "url:" + i.ToString();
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
			
			// Old rows are unsubscribed before they are destroyed and the list is cleared, so
			// HideAllGlow only reaches live rows. selectedInfo and the Play button keep their
			// state.
			foreach(ReplayListElement item in this.replayElementList){
				item.drawnCommonEvent -= OnMouseActionOnElement;
				NGUITools.Destroy(item.gameObject);
			}
			replayElementList.Clear();
			
			// cnt counts down from 50. With 60 entries it reaches 0 after the 50th row and the
			// loop stops, so 50 rows are shown.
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

			// Layout and scrollbars are refreshed only once all rows are added.
			widgets.replayGrid.Reposition();
			widgets.replayScroll.ResetPosition();
			widgets.replayScroll.UpdateScrollbars();
		}
		
		public void OnMouseActionOnElement (System.Object sender, DrawnCommonEventArgs e) {
			// Events whose data is not a row are ignored, and selection is left unchanged.
			if(!(e.data is ReplayListElement)) {
				return;
			}
			
			ReplayListElement item = e.data as ReplayListElement;
			
			selectedInfo = item.replayInfo;
			
			HideAllGlow();
			item.SetGlow(true);
			widgets.playButton.isEnabled = true;
		}
		
		public void HideAllGlow(){
			foreach(ReplayListElement item in this.replayElementList){
				item.SetGlow(false);
			}
		}
		
		/// <summary>
		/// The file holds the general header, then one JSON notification per line; both \n and \r
		/// split lines, so CRLF leaves empty strings, which are skipped.
		/// </summary>
		public IEnumerator CoLoadReplayFile(String url){
			UnityEngine.WWW file = new UnityEngine.WWW(url);	
			yield return file;
			// On a download error, the error is logged and the coroutine ends without changing
			// scene.
			if (!(string.IsNullOrEmpty(file.error))){
				Debug.Log(file.error);
				yield break;
			}
			
			char[] splitchar = { '\n','\r' };
			string[] jsondata = file.text.Split(splitchar);
			Zallezo.data.ActNotifyResponse replayData = new Zallezo.data.ActNotifyResponse();
			replayData.noticelist = new List<Zallezo.data.ActNotifyInfo>();
			ReplayNotifyGeneral replayGeneral = null;
			foreach(string data in jsondata){
				if(data.Length<1){continue;}
				// The first non-empty line is the general header, as ReplayElement reads it.
				if(replayGeneral == null){
					replayGeneral = JsonMapper.ToObject<ReplayNotifyGeneral>(data);
					continue;
				}
				Zallezo.data.ActNotifyInfo notice = JsonMapper.ToObject<Zallezo.data.ActNotifyInfo>(data);
				// Notifications whose header IsChoice accepts are left out of the replay data.
				if(!ServerToClientHeader.IsChoice(notice.header)){
					replayData.noticelist.Add(notice);
				}
			}
			
			BattleInfo binfo = MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo;
			// Flags are reset before the replay fields are filled. isReplay is then set, so the
			// loaded battle uses replayGeneral and replayData.
			binfo.ResetFlag();
			binfo.replayGeneral = replayGeneral;
			binfo.replayData = replayData;
			binfo.isReplay = true;
			
			MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene( ScenePattern.BattleLoading );
		}
	}
}
