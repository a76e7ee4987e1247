/*
 * Socket worker for battle invitations between two users. Each send method first checks the
 * socket. If it is not connected, the method stores itself in connectSuccess, calls Connect and
 * returns without sending. onParseFinish handles the replies. A match notice fills the shared
 * BattleInfo and moves to the battle stage. A cancel notice from the other side closes the dialog
 * with a message. The server's answer to our own cancel removes listeners and disconnects.
 */
using UnityEngine;
using Zallezo.ProtocolService;
using Zallezo.data;

namespace Zallezo
{
    public class InviteBattleWorker : SocketWorker // マッチングが完了すると、バトルワーカーを呼び出す。
	{
	    /// <summary>
	    /// Target user for invite, cancel and confirm; UserDetailWindow sets it before SendRequest.
	    /// </summary>
	    public int enermyId{ get; set;}

		public override void onParseFinish(object data) {
			// The base handler runs first, before the payload is unwrapped from CommonSocketData.
			base.onParseFinish(data);
			
			if(data is CommonSocketData) {
				data = ((CommonSocketData)data).data;
			}
			
			if(data is NtfMatchingResponse) {
				
				BattleInfo binfo = MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo;
				NtfMatchingResponse data2 = data as NtfMatchingResponse;
				
				binfo.battle_id = data2.battle_id;
				// A null or empty connect_ip falls back to the app's matchingServerHost.
				binfo.ip = string.IsNullOrEmpty(data2.connect_ip) ? MonoBehaviourSingleton<ApplicationModel>.Instance.matchingServerHost : data2.connect_ip;
				binfo.port = data2.connect_port;
				binfo.isDummy = false;
				binfo.isSpectator = false;
				binfo.isComeBack = false;	
				MonoBehaviourSingleton<DialogManager>.Instance.Complete();
				MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.BattleStage, 0.5f);
				Debug.Log("MatchingWorker >>> " + binfo.ip + " : " + binfo.port);
			} else if (data is InviteBattleResponse) {
				Debug.Log("invite battle response result --- " + ((InviteBattleResponse)data).result);
				
			}else if(data is NtfMatchingCancelResponse) {
				MonoBehaviourSingleton<DialogManager>.Instance.Complete();
				DialogBelt.Create("Invite battle was canceled by other");

			}
			
			// Checked on its own after the chain above, so it runs whatever the earlier branches
			// did.
			if(data is MatchingCancelResponse) {
                Debug.Log("Matching canceled");
				removeListeners();
				soc.Disconnect();
            }
			
			
		}
	
		
		/// <summary>
		/// Stores ip and port in the fields that the parameterless Connect, also used by the send
		/// methods, works from.
		/// </summary>
		public void Connect(string ip, int port) {
			
			this.ip = ip;
			this.port = port;
			Connect();
		}

		public void SendRequest()
		{
			if(!soc.connected) {
				connectSuccess = SendRequest;
				Connect();
				
				return;
			}
			Debug.Log("Send Request on connected " + enermyId);

			InviteBattleRequest param = new InviteBattleRequest();
			param.user_id = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.userId;
			param.target_user_id = enermyId;
			soc.sendRequest(new CommonSocketData((int)RequestProtocolName.PREQ_INVITE_BATTLE, param.user_id, param, true));		
		}
        
        public void CancelRequest() {
			if(!soc.connected) {
				connectSuccess = CancelRequest;
				Connect();
				
				return;
			}
			Debug.Log("Cancel Request on connected " + enermyId);
			MatchingCancelRequest req = new MatchingCancelRequest();
			req.user_id = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.userId;
			soc.sendRequest( new CommonSocketData((int)RequestProtocolName.PREQ_MATCH_CANCEL, req.user_id,(object)req, true));
		}

		public void SendConfirmOK()
		{
			if(!soc.connected) {
				connectSuccess = SendConfirmOK;
				Connect();
				
				return;
			}
			Debug.Log("Send Confirm ok " + enermyId);
			Confirm(1);
		}
		
		public void SendConfirmNO()
		{
			if(!soc.connected) {
				connectSuccess = SendConfirmNO;
				Connect();
				
				return;
			}
			Debug.Log("Send Confirm no   " + enermyId);
			Confirm(0);
		}
		
		/// <summary>
		/// battleFlag 1 accepts and 0 declines. No connection check is made here; SendConfirmOK and
		/// SendConfirmNO do that first.
		/// </summary>
		protected void Confirm(int battleFlag)
		{
			InviteBattleConfirmRequest param = new InviteBattleConfirmRequest();
			param.user_id = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.userId;
			param.battle_flag = battleFlag;
			param.enemy_user_id = enermyId;
			soc.sendRequest(new CommonSocketData((int)RequestProtocolName.PREQ_INVITE_BATTLE_CONFIRM, param.user_id, param, true));	
		}
	}
}
