/*
 * Runs the tournament menu. Navigation buttons hand off to SceneManager, and joining sends a
 * TournamentJoinService request for the current tournament. OnReceiveResponse turns the reply into
 * a belt dialog; on success, that dialog's callback, JoinSuccess, records the join in
 * ApplicationModel and updates tmView. The match-list button opens or closes a window, tracked by
 * a local flag.
 */
using UnityEngine;
using System.Net.Sockets;
using Zallezo.ProtocolService;
using Zallezo.data;

namespace Zallezo
{
	/// <summary>
	/// Tournament 用のメニュー
	/// </summary>
	public class TournamentSceneWorker : SceneWorker
	{
		public TournamentView tmView;

		/// <summary>
		/// False means the next click opens the match window; true means it removes the current
		/// window.
		/// </summary>
		private bool _isMatchList = false;

		public override void Start()
		{
			// tmView must be assigned before Start runs, as it is used with no null check.
			tmView.init();
		}
		
		public override void Update()
		{
		}

		public void onClickGoMenu()
		{
			MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene(ScenePattern.Menu);
		}
		
		public void onClickLogout()
		{
			MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene(ScenePattern.LoginZalleZo);
		}

		public void onClickGoBattle()
		{
			MonoBehaviourSingleton<SceneManager>.Instance.ChangeScene(ScenePattern.TournamentMatch);
		}

		public void onClickJoinTournament()
		{
			Debug.Log ("ok");
			Zallezo.ProtocolService.TournamentJoinService service = new TournamentJoinService();
			service.onReceiveResponse += OnReceiveResponse;
			service.onReceiveResponseError += OnReceiveResponseError;
			
			// The id is read from ApplicationModel when the button is clicked, so it must already
			// be set by then.
			service.request.tournamentId = MonoBehaviourSingleton<ApplicationModel>.Instance.tournament.tournamentId;
			// Join type 1 is the same value JoinSuccess saves locally.
			service.request.joinType = 1;
			ProtocolManager.Request( service );
		}

		public void OnClickMatchList()
		{
			Debug.Log("click match list");

			if(!_isMatchList) {
				WindowManager.GetInstance().ChangeWindow(WindowPattern.Match);
			} else {
				WindowManager.GetInstance().RemoveCurrentWindow();
			}

			// Flipped after every click, so a window changed some other way leaves this flag out
			// of step.
			_isMatchList = !_isMatchList;
		}
		
		public void OnReceiveResponse(ProtocolServiceBase service)
		{
			// Login and join replies share this handler; any other response type falls through
			// with no effect.
			if(service.responseObject is LoginService.Response){
				LoginService.Response response = (LoginService.Response)service.responseObject;
				Debug.Log("ProtocolService.LoginService.Response result="+response.result);				
			} else if(service.responseObject is TournamentJoinService.Response) {
				TournamentJoinService.Response response = (TournamentJoinService.Response)service.responseObject;
				DialogData data = new DialogData();
				// Status 0 is success; JoinSuccess runs from the belt dialog callback, not
				// immediately.
				if(response.status == 0) {
					DialogBelt.Create("Join Success", JoinSuccess);
				} else {
					DialogBelt.Create("Can not join");
				}
				
			}
		}
		
		public void OnReceiveResponseError(ProtocolServiceBase service)
		{
			Debug.Log("OnReceiveResponseError");
		}
		
		public void JoinSuccess()
		{
			//参加フラグを立てる
			MonoBehaviourSingleton<ApplicationModel>.Instance.tournament.joinType = 1;
			//デッキ編成などをできないように画面を処理
			tmView.SetTournamentJoin();
		}

	}
}
