/*
 * Runs the tournament matching screen. OnClickStart marks the shared battle info as real and tells
 * the worker to send the matching request once connected. It connects to the tournament world host
 * or the worker's own endpoint and shows a waiting dialog whose cancel runs OnClickCancel.
 * OnClickCancel marks matching finished, asks the worker to cancel and closes the dialog. The
 * other buttons switch sub-scenes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zallezo.data;
using Zallezo.ProtocolService;

namespace Zallezo
{
	/// <summary>
	/// Tournament 用のマッチング画面
	/// </summary>
	public class TournamentMatchSubScene : SubScene
	{
		private TournamentMatchingWorker mWorker;
		
		public int userDeckCount = 5;		// ユーザーの持つデッキの総数
		public int selectDeckId = -1;	// -1なら選択されていない

		private float timer = 0;


		public override void Awake()
		{
			mWorker = this.gameObject.GetComponent<TournamentMatchingWorker>();
		}
		
		public override void Start()
		{
			base.Start();
		}

		public void onClickGoMenu()
		{
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.MainMenu);
		}
		
		public void onClickGoBattle()
		{
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.BattleStage);
		}
	
		public void onClickGoDeckEditor()
		{
			MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.DeckSelectForEdit);
		}

		public void OnReceiveResponse(ProtocolServiceBase service)
		{
			if(service.responseObject is LoginService.Response){
				LoginService.Response response = (LoginService.Response)service.responseObject;
				Debug.Log("ProtocolService.LoginService.Response result="+response.result);				
			}

			
		}

		public void OnReceiveResponseError(ProtocolServiceBase service)
		{
			Debug.Log("OnReceiveResponseError");
		}

		/// <summary>
		/// 対戦開始
		/// </summary>
		public void OnClickStart()
		{
            SetBattleInfo(false);
			
			string ip = MonoBehaviourSingleton<ApplicationModel>.Instance.tournament.worldHost;
			int port = MonoBehaviourSingleton<ApplicationModel>.Instance.tournament.worldPort;
			// Assigned before Connect, so the request goes out as soon as the connection succeeds.
			mWorker.connectSuccess = mWorker.SendMatching;
			// An empty host or a port of 0 uses the worker's own endpoint.
			if(string.IsNullOrEmpty(ip) || port == 0) {
				mWorker.Connect();
			} else {
				mWorker.Connect(MonoBehaviourSingleton<ApplicationModel>.Instance.tournament.worldHost, MonoBehaviourSingleton<ApplicationModel>.Instance.tournament.worldPort);
			}

			DialogWaitingWithButton.Create(OnClickCancel, "NOW FINDING...");
			Analytics.SendMatchSearchStart();
			mWorker.matchingComplete = false;
			mWorker.workMatchingWait = mWorker.WorkMatchingWait(OnClickCancel);
			mWorker.StartCoroutine(mWorker.workMatchingWait);
		}

		public void OnClickCancel()
		{
			// Set first, so MatchingWait's check treats matching as ended.
			mWorker.matchingComplete = true;
			mWorker.CancelMatching();
			MonoBehaviourSingleton<DialogManager>.Instance.Complete();
		}

		public void SetBattleInfo(bool isDummy = true)
		{
			BattleInfo battleInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo;
			// Changes the shared ApplicationModel battle info in place; the default marks it
			// dummy, and OnClickStart passes false.
			battleInfo.isDummy = isDummy;
		}

		private void OnDestroy()
		{
			// Closes any dialog still open, such as the waiting dialog, when the screen is
			// destroyed.
			MonoBehaviourSingleton<DialogManager>.Instance.Complete();
		}

		private IEnumerator MatchingWait()
		{
			yield return new WaitForSeconds(mWorker.matchingWaitTime);
			// After matchingWaitTime seconds, a match that has not completed is cancelled and a
			// timeout message is shown.
			if(!mWorker.matchingComplete)
			{
				OnClickCancel();
				DialogBelt.Create(ClientTextDefs.MatchingTimeOut);
				LoadingCircle.Stop();
			}
		}

	}
}
