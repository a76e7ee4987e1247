/*
 * Replay row that shows the opponent name, battle time and both champions, and loads and starts
 * the replay when clicked. The click reports the battle finish to the server when a battleId is
 * present and downloads the replay file from replayURL. The file is parsed line by line into
 * ReplayNotifyGeneral and ActNotifyInfo records and stored in the shared BattleInfo with isReplay
 * set; the sub-scene then changes to the battle stage. A download or parse failure shows a Data
 * Not Found dialog instead.
 */
using UnityEngine;
using System.Collections;
using Zallezo.ProtocolService;
using Zallezo.data;
using System.Collections.Generic;

namespace Zallezo
{
	public class ReplayElement : MonoBehaviour {
		public UILabel vsNameLabel;
		public UILabel vsTimeLabel;
		public DrawnCardThumbnail myAspiroi;
		public DrawnCardThumbnail enemyAspiroi;
		public UISprite replayIcon;
		private ReplayInfo _replayInfo;

		public ReplayInfo replayInfo {
			get {
				return _replayInfo;
			}
		}
		
		public void Init(ReplayInfo replay,bool isShowBtn = true)
		{
			SetCardNum = 0;
			_replayInfo = replay;
			ReplayInitInfo();
		}
		
		public UISprite background;
		int SetCardNum;
		
		protected void ReplayInitInfo()
		{	
			vsNameLabel.text = "vs " + _replayInfo.enemyName;
			vsTimeLabel.text = GameUtil.GetTimeStrFromTimeStamp(_replayInfo.battleTime, "yyyy/MM/dd HH:mm");
			myAspiroi.SetCardImage(replayInfo.championMid);
			enemyAspiroi.SetCardImage(replayInfo.enemyChampionMid);
		}
		
		
		
		public void OnClickReplay()
		{
			background.spriteName = "scroll_btn_p";
			LoadingCircle.Play (true);
			// The BattleFinishService reply only sets BattleInfo.isWinFlag and is not awaited, so
			// the download below starts right away.
			if(_replayInfo.battleId != null)
			{
				BattleFinishService service = new BattleFinishService();
				service.onReceiveResponse += OnReceiveResponse;
				service.onReceiveResponseError += OnReceiveResponseError;
				service.request.battleId = _replayInfo.battleId;
				ProtocolManager.Request(service);
			}

			StartCoroutine(CoLoadReplayFile(_replayInfo.replayURL));
		}	
		public IEnumerator CoLoadReplayFile(string url)
		{
			Debug.Log ("url --   " + url, 11, 1);
			BattleInfo binfo = MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo;
			Debug.Log("battle id ------- " + binfo.battle_id, 11, 1);
			WWW file = new WWW(url);
			yield return file;
			
			if(!string.IsNullOrEmpty(file.error)){
				Debug.Log(file.error);
				DialogBelt.Create("Data Not Found", NotFoundClick, string.Empty, NGUIText.Alignment.Left);
				LoadingCircle.Stop(true);
				yield break;
			}	
			// Splitting on both \n and \r turns each CRLF into an empty entry, and the length
			// check below skips it.
			char[] splitchar = {'\n','\r'};
			string[] jsondata = file.text.Split(splitchar);		
			ActNotifyResponse replayData = new ActNotifyResponse();		
			ReplayNotifyGeneral replayGeneral = new ReplayNotifyGeneral();		
			replayData.noticelist = new List<ActNotifyInfo>();
			int i=0;

			try{				
				foreach(string data in jsondata)
				{
					if(data.Length < 1)
						continue;
					
					// i counts only non-empty lines: the first one is the general header and each
					// later one is a notice.
					if(i == 0)
					{
						replayGeneral = LitJson.JsonMapper.ToObject<ReplayNotifyGeneral>(data);
						if(replayGeneral == null)
							yield break;
					}
					else
					{
						ActNotifyInfo notice = LitJson.JsonMapper.ToObject<ActNotifyInfo>(data);
						
						// Notices whose header IsChoice accepts are left out of the replay data.
						if(!ServerToClientHeader.IsChoice (notice.header)) {
							replayData.noticelist.Add(notice);
						}
					}
						
					++i;
				}
			}
			catch(System.Exception e)
			{
				// An exception while mapping any line abandons the whole replay and shows the same
				// Data Not Found dialog as a download error.
				Debug.Log (e);
				DialogBelt.Create("Data Not Found", NotFoundClick, string.Empty, NGUIText.Alignment.Left);
				LoadingCircle.Stop(true);
				yield break;
			}
			
			// binfo is the shared ApplicationModel BattleInfo, so the battle stage reads these
			// fields after the sub-scene change.
			binfo.ResetFlag();
			binfo.replayGeneral = replayGeneral;
			binfo.replayData = replayData;
			binfo.isReplay = true;

			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.BattleStage,0.5f,false);
		}
		
		public void NotFoundClick()
		{
			background.spriteName ="scroll_btn_n";
		}
		
		public void OnReceiveResponse(ProtocolServiceBase service)
		{
			if (service.responseObject is BattleFinishService.Response) {						
				BattleFinishService.Response res = (BattleFinishService.Response) service.responseObject;	
				if (res.status == 0) {					
					BattleInfo binfo = MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo;
					binfo.isWinFlag = res.winFlag;
				}
				else{			
					Debug.LogError("error in craft API error_code: " + res.status);	
				}
			}
		}
		
		public void OnReceiveResponseError(ProtocolServiceBase service)
		{
			Debug.LogError("ERROR ----------------");
		}
	}
}	
