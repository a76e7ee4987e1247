/*
 * GPS-based matching over the MatchingWorker socket. When the location has loaded, it tells the
 * scene to show the waiting dialog and connects, with SendMatching stored as the connect callback.
 * Replies arrive in onBattleParseFinish. An enemy-found notice opens an accept/reject dialog.
 * Accepting sends a confirm and starts a wait of gpsMatchingWaitTime seconds, and the final match
 * notice fills the shared BattleInfo and switches to the battle stage. gpsMatchingComplete and
 * gpsTimeOutFlag are shared by that wait, CancelMatching and the reply handler, so a match notice
 * that arrives after a timeout or cancel is dropped.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using Zallezo.ProtocolService;
using Zallezo.data;

namespace Zallezo
{
	public class GPSMatchingWorker : MatchingWorker
	{	
		public override void SendMatching()
    	{
    		MonoBehaviourSingleton<AdSDKManager>.Instance.SendAnalyticsEvent(AdSDKAppEvent.MatchingStart);
    		GPSMatchingRequest param = new GPSMatchingRequest();
			
			param.user_id = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.userId;
			param.locationInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.location;
			
			soc.sendRequest(new CommonSocketData((int)RequestProtocolName.PREQ_GPS_MATCHING, param.user_id, param, true));
    	}
    	
		public override void SendMatchingCancel() {
			MatchingCancelRequest req = new MatchingCancelRequest();
			req.user_id = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.userId;
			this.soc.sendRequest( new CommonSocketData((int)RequestProtocolName.PREQ_MATCH_CANCEL, req.user_id,(object)req, true));
		}
		
		public override void onBattleParseFinish(object data) {
			// Replies may come wrapped in CommonSocketData; the payload is unwrapped first so the
			// type checks below see the inner object.
			if(data is CommonSocketData) {
				data = ((CommonSocketData)data).data;
			}
			
			if(data is NtfMatchingResponse) {
				// After a timeout or cancel the flag is true, so the next match notice is dropped
				// and the flag cleared. Only that first late notice is ignored; a second one would
				// proceed.
				if(gpsTimeOutFlag) {
					gpsTimeOutFlag = false;
					
                    return;
				}
				
				MonoBehaviourSingleton<AdSDKManager>.Instance.SendAnalyticsEvent(AdSDKAppEvent.MatchingComplete);
				
				gpsMatchingComplete = true;
				NtfMatchingResponse data2 = data as NtfMatchingResponse;
								
				binfo.battle_id = data2.battle_id;
				// A null or empty connect_ip falls back to the app's matchingServerHost; the port
				// is always taken from the reply.
				binfo.ip = string.IsNullOrEmpty(data2.connect_ip) ? MonoBehaviourSingleton<ApplicationModel>.Instance.matchingServerHost : data2.connect_ip;
				binfo.port = data2.connect_port;
				binfo.isDummy = false;
				binfo.isReplay = false;
				binfo.isSpectator = false;
				binfo.isComeBack = false;				
				MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.BattleStage, 0.5f);
				MonoBehaviourSingleton<DialogManager>.Instance.Complete();
				Debug.Log("MatchingWorker >>> " + binfo.ip + " : " + binfo.port);
			} else if(data is MatchingCancelResponse) {
				soc.Disconnect();
                
			} else if (data is NtfGPSEnermyResponse) {
				NtfGPSEnermyResponse data2 = data as NtfGPSEnermyResponse;
				_enermyID = data2.enemy_user_id;
				Debug.Log ("NtfGPSEnemyResponse:" + data2.enemy_user_id);
				
				// The waiting dialog is closed if one is stored, and matchingComplete is set
				// before the found-enemy dialog opens with OnAccept and OnReject as its actions.
				if (waitingWithButton != null) {
					waitingWithButton.AfterClick();
				}
				
				matchingComplete = true;
				founfEnermy = DialogFoundEnermy.Create (data2.enemy_user_id.ToString (), data2.name, OnAccept, OnReject);
			}else if (data is NtfMatchingCancelResponse) {
				soc.Disconnect();
				if(waitingWithButton != null)
				{
					waitingWithButton.AfterClick();
				}
				if(founfEnermy != null)
				{
					founfEnermy.AfterClick();
				}
				DialogBelt.Create(ClientTextDefs.MatchingCanceled);
                LoadingCircle.Stop();
                
			}
		}
		
		/// <summary>
		/// enemy_user_id from the last enemy-found notice; OnAccept and OnReject send it back in
		/// their confirm.
		/// </summary>
		private int _enermyID;

		public DialogBase founfEnermy;
		public DialogBase waitingWithButton;

		public void OnAccept() {
			GPSMatchingConfirmRequest matchingRequest = new GPSMatchingConfirmRequest();
			
			matchingRequest.user_id = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.userId;
			matchingRequest.enemy_user_id = _enermyID;
			// battle_flag 1 accepts the opponent; OnReject sends 0.
			matchingRequest.battle_flag = 1;
			soc.sendRequest(new CommonSocketData((int)RequestProtocolName.PREQ_GPS_MATCHING_CONFIRM, matchingRequest.user_id, matchingRequest, true));
			LoadingCircle.Play(false);
			
			// Arms the wait: gpsMatchingComplete turns true only when the match notice arrives or
			// CancelMatching runs.
			gpsMatchingComplete = false;
			gpsMatchingWait = GPSMatchingWait();
			StartCoroutine(gpsMatchingWait);
		}
		
		/// <summary>
		/// After gpsMatchingWaitTime seconds (300 by default) without a match notice, matching is
		/// cancelled and the timeout belt is shown. For example, a notice arriving at 301 s is then
		/// discarded by onBattleParseFinish.
		/// </summary>
		IEnumerator GPSMatchingWait() {
			gpsTimeOutFlag = false;
			yield return new WaitForSeconds(gpsMatchingWaitTime);
			if(!gpsMatchingComplete) {
				gpsTimeOutFlag = true;
				CancelMatching();
				DialogBelt.Create(ClientTextDefs.MatchingTimeOut);
                LoadingCircle.Stop();
				
			}
		}
		
		/// <summary>
		/// Both flags are set before the coroutines are stopped, so a match notice that arrives
		/// afterwards is dropped once. The null checks cover coroutines that were never started.
		/// </summary>
		public override void CancelMatching()
		{
			gpsMatchingComplete = true;
			gpsTimeOutFlag = true;
			if(workMatchingWait != null)
				StopCoroutine(workMatchingWait);
			if(gpsMatchingWait != null)
				StopCoroutine(gpsMatchingWait);
			SendMatchingCancel();
		}
		
		public void OnReject() {
			LoadingCircle.Stop();
            MonoBehaviourSingleton<DialogManager>.Instance.Complete();
            
			GPSMatchingConfirmRequest matchingRequest = new GPSMatchingConfirmRequest();
			
			matchingRequest.user_id = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.userId;
			matchingRequest.enemy_user_id = _enermyID;
			matchingRequest.battle_flag = 0;
			soc.sendRequest(new CommonSocketData((int)RequestProtocolName.PREQ_GPS_MATCHING_CONFIRM, matchingRequest.user_id, matchingRequest, true));
			// SendMessage reaches OnClickCancel on the components of this GameObject, such as
			// GPSMatchSceneWorker, which cancels matching and closes the dialog.
			SendMessage("OnClickCancel");
		}
	

		public void GetLocationInfo()
		{
			LocationLoad locationLoad = new LocationLoad();
			locationLoad.onLocationComplete += OnLocationComplete;

			locationLoad.onLocationError += OnLocationError;
			StartCoroutine(locationLoad.CoLocationInit());
		}


		public void OnLocationComplete()
		{
			SendMessage("FindingOn");
			// SendMatching is stored as the connect callback before Connect is called.
			connectSuccess = SendMatching;
			Connect();



		}


		public void OnLocationError()
		{
			Debug.LogError("can't get location");
		}


		/// <summary>
		/// Starts true, so no match is awaited until OnAccept clears it.
		/// </summary>
		public bool gpsMatchingComplete = true;
		public float gpsMatchingWaitTime = 300.0f;
		public bool gpsTimeOutFlag = false;
	} 
}
