/*
 * Tournament version of the matching worker. SendMatching and SendMatchingCancel send the user id
 * and tournament id over the socket under their own command numbers. onBattleParseFinish handles
 * server messages: a found match fills binfo and switches to the battle stage, and a cancel reply
 * disconnects. A not-matched notice reports the battle id through BattleFinishService, whose reply
 * is only logged.
 */
using UnityEngine;
using Zallezo.ProtocolService;
using Zallezo.data;

namespace Zallezo
{
	/// <summary>
	/// Tournament 用の matchingWorker
	/// </summary>
	public class TournamentMatchingWorker : MatchingWorker
	{
		public override void SendMatching() {
            MonoBehaviourSingleton<AdSDKManager>.Instance.SendAnalyticsEvent(AdSDKAppEvent.MatchingStart);
            TournamentMatchingRequest req = new TournamentMatchingRequest();
			req.user_id = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.userId;
			req.tournament_id = MonoBehaviourSingleton<ApplicationModel>.Instance.tournament.tournamentId;
			// The socket envelope carries the command number, the user id and the request.
			soc.sendRequest (new CommonSocketData(
				1001,
				req.user_id,
				req,
				true
			));
		}
		
		public override void SendMatchingCancel() {
			Debug.Log ("--------------------------   cancel -------------------");
			TournamentMatchingCancelRequest req = new TournamentMatchingCancelRequest();
			req.user_id = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.userId;
			req.tournament_id = MonoBehaviourSingleton<ApplicationModel>.Instance.tournament.tournamentId;
			soc.sendRequest (new CommonSocketData(
				1010,
				req.user_id,
				req,
				true
				));
		}

		/// <summary>
		/// 対戦しに行く
		/// </summary>
		/// <param name="data">Data.</param>
		public override void onBattleParseFinish(object data)
		{
			// Accepts a message either inside a CommonSocketData envelope or bare.
			if(data is CommonSocketData) {
				data = ((CommonSocketData)data).data;
			}
			if(data is NtfMatchingResponse){
				Debug.Log ("Opponent was found.");
                MonoBehaviourSingleton<AdSDKManager>.Instance.SendAnalyticsEvent(AdSDKAppEvent.MatchingComplete);
                NtfMatchingResponse battleInfo = data as NtfMatchingResponse;
				binfo.battle_id = battleInfo.battle_id;
				// An empty connect_ip falls back to SystemSetting.host.
				binfo.ip = string.IsNullOrEmpty(battleInfo.connect_ip) ? SystemSetting.host : battleInfo.connect_ip;
				binfo.port = battleInfo.connect_port;
				binfo.isDummy = false;

				// The scene changes only after binfo holds the battle id and endpoint.
				MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.BattleStage);
				
				Debug.Log("MatchingWorker >>> " + binfo.ip + " : " + binfo.port);
			} else if(data is MatchingCancelResponse) {
				Debug.Log ("Matching canceled");
				soc.Disconnect();
			} else if(data is NtfNotMatchResponse) {
				NtfNotMatchResponse resNotMatch = data as NtfNotMatchResponse;
				BattleFinishService service = new BattleFinishService();
				service.onReceiveResponse += OnReceiveResponse;
				service.onReceiveResponseError += OnReceiveResponseError;
				// This branch changes no scene and leaves the socket connected.
				service.request.battleId = resNotMatch.battle_id;
				ProtocolManager.Request(service);
			}
		}

		public void Connect(string ip, int port)
		{
			// Stores the endpoint in the base fields, then connects through the parameterless
			// Connect.
			this.ip = ip;
			this.port = port;
			Connect();
		}

		public void OnReceiveResponse(ProtocolServiceBase service)
		{
			if(service.responseObject is BattleFinishService.Response){
				BattleFinishService.Response response = (BattleFinishService.Response)service.responseObject;
				// A nonzero status is only logged; nothing is retried.
				if(response.status != 0){
					Debug.LogError ("error in craft API error_code: " + response.status);
				}
			}
		}
		
		public void OnReceiveResponseError(ProtocolServiceBase service)
		{
			Debug.LogError ("api error");
		}
	}
}
