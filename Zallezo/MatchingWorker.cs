/*
 * Handles matchmaking over the socket inherited from SocketWorker. Each Send method builds a
 * request and wraps it in CommonSocketData with a fixed code and the user id. If the socket is not
 * connected, the method connects first and runs again once the connection succeeds. Replies arrive
 * in onParseFinish. A match notification fills the shared BattleInfo, deducts stamina and switches
 * to the battle stage subscene, while a cancel reply removes listeners and disconnects.
 * matchingComplete and timeOutFlag are shared with WorkMatchingWait, which cancels a tutorial
 * match still pending after matchingWaitTime seconds.
 */
using Zallezo.data;
using System;
using System.Collections;
using UnityEngine;

namespace Zallezo
{
	public class MatchingWorker : SocketWorker
	{
		/// <summary>
		/// BattleInfo taken from ApplicationModel in Start and filled when a match notification
		/// arrives.
		/// </summary>
		protected BattleInfo binfo;

		public int stagenum
		{
			get;
			set;
		}

		public int mode
		{
			get;
			set;
		}

		public int npc_id
		{
			get;
			set;
		}

		public int condition
		{
			get;
			set;
		}

		private float processingTime;

		private string timestr;

		private int size;

		/// <summary>
		/// True when no request is pending. Practice and tutorial sends clear it; a match
		/// notification or a cancel sets it again.
		/// </summary>
		public bool matchingComplete;

		/// <summary>
		/// Seconds WorkMatchingWait waits before giving up, 300 by default.
		/// </summary>
		public float matchingWaitTime = 300f;

		/// <summary>
		/// Set when WorkMatchingWait times out. The next match notification is then dropped and the
		/// flag cleared.
		/// </summary>
		public bool timeOutFlag;

		public System.Collections.IEnumerator workMatchingWait;

		public System.Collections.IEnumerator gpsMatchingWait;

		public override void Start()
		{
			base.Start();
			this.binfo = MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo;
			this.binfo.ResetFlag();
			// Nothing is pending at start, so a timeout check run now would do nothing.
			this.matchingComplete = true;
		}

		public virtual void CancelMatching()
		{
			// Stops the wait coroutine only if one was stored in workMatchingWait, then sends the
			// cancel.
			if (this.workMatchingWait != null)
				base.StopCoroutine(this.workMatchingWait);
			this.SendMatchingCancel();
		}

		public override void onParseFinish(object data)
		{
			this.onBattleParseFinish(data);
		}

		public virtual void onBattleParseFinish(object data)
		{
			if (data is CommonSocketData)
			{
				// Wrapped messages are unwrapped, so the checks below see the inner payload.
				data = ((CommonSocketData)data).data;
			}
			if (data is NtfMatchingResponse)
			{
				// A match that arrives after the timeout already cancelled it is ignored.
				if (this.timeOutFlag)
				{
					this.timeOutFlag = false;
					return;
				}
				MonoBehaviourSingleton<AdSDKManager>.Instance.SendAnalyticsEvent(AdSDKAppEvent.MatchingComplete);
				this.matchingComplete = true;
				NtfMatchingResponse ntfMatchingResponse = data as NtfMatchingResponse;
				this.binfo.battle_id = ntfMatchingResponse.battle_id;
				Debug.Log("battle_id:" + this.binfo.battle_id, 11, 1);
				// An empty or null connect_ip falls back to the matching server host.
				this.binfo.ip = (string.IsNullOrEmpty(ntfMatchingResponse.connect_ip) ? MonoBehaviourSingleton<ApplicationModel>.Instance.matchingServerHost : ntfMatchingResponse.connect_ip);
				this.binfo.port = ntfMatchingResponse.connect_port;
				this.binfo.isDummy = false;
				this.binfo.tutorialStage = ntfMatchingResponse.tutorialStage;
				// The recover time is set only when stamina is exactly 5 before the deduction. For
				// example, stamina 5 with consumption 1 gives staminaRecoverTime 1800 and stamina
				// 4.
				if (MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.stamina == 5)
				{
					MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.staminaRecoverTime = 1800;
				}
				MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.stamina -= MonoBehaviourSingleton<ApplicationModel>.Instance.consumptionStamina;
				MonoBehaviourSingleton<FooterController>.Instance.FooterUpdate();
				// Cleared so a later match does not deduct the same cost again.
				MonoBehaviourSingleton<ApplicationModel>.Instance.consumptionStamina = 0;
				MonoBehaviourSingleton<SubSceneManager>.Instance.ChangeSubScene(SSType.BattleStage, 0.5f, false);
				Debug.Log("MatchingWorker >>> " + this.binfo.ip + " : " + this.binfo.port, 11, 1);
			}
			if (data is MatchingCancelResponse)
			{
				this.removeListeners();
				this.soc.Disconnect();
			}
		}

		public virtual void SendMatching()
		{
			// Removing the handler first keeps handlers from stacking over repeated calls. If the
			// socket is down, the method re-registers itself and connects, so it runs again on
			// success.
			this.connectSuccess -= new SocketWorker.OnConnectSuccess(this.SendMatching);
			if (!this.soc.connected)
			{
				this.connectSuccess += new SocketWorker.OnConnectSuccess(this.SendMatching);
				this.Connect();
			}
			else
			{
				MonoBehaviourSingleton<AdSDKManager>.Instance.SendAnalyticsEvent(AdSDKAppEvent.MatchingStart);
				Zallezo.data.MatchingRequest matchingRequest = new Zallezo.data.MatchingRequest();
				matchingRequest.user_id = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.userId;
				matchingRequest.matchingCond = this.condition;
				this.soc.sendRequest(new CommonSocketData(1000, matchingRequest.user_id, matchingRequest, true));
			}
		}

		public virtual void SendMatchingCancel()
		{
			// Marked complete before sending, so a pending timeout check sees nothing left to
			// cancel.
			this.matchingComplete = true;
			this.connectSuccess -= new SocketWorker.OnConnectSuccess(this.SendMatchingCancel);
			if (!this.soc.connected)
			{
				this.connectSuccess += new SocketWorker.OnConnectSuccess(this.SendMatchingCancel);
				this.Connect();
			}
			else
			{
				Zallezo.data.MatchingCancelRequest matchingCancelRequest = new Zallezo.data.MatchingCancelRequest();
				matchingCancelRequest.user_id = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.userId;
				this.soc.sendRequest(new CommonSocketData(1010, matchingCancelRequest.user_id, matchingCancelRequest, true));
			}
		}

		public virtual void SendPracticeMatching()
		{
			this.connectSuccess -= new SocketWorker.OnConnectSuccess(this.SendPracticeMatching);
			if (!this.soc.connected)
			{
				this.connectSuccess += new SocketWorker.OnConnectSuccess(this.SendPracticeMatching);
				this.Connect();
			}
			else
			{
				MonoBehaviourSingleton<AdSDKManager>.Instance.SendAnalyticsEvent(AdSDKAppEvent.MatchingStart);
				Zallezo.data.PracticeMatchingRequest practiceMatchingRequest = new Zallezo.data.PracticeMatchingRequest();
				practiceMatchingRequest.user_id = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.userId;
				practiceMatchingRequest.npc_id = this.npc_id;
				this.soc.sendRequest(new CommonSocketData(1006, practiceMatchingRequest.user_id, practiceMatchingRequest, true));
				// Marks the practice match as pending.
				this.matchingComplete = false;
			}
		}

		public virtual void SendTutorialMatching()
		{
			this.connectSuccess -= new SocketWorker.OnConnectSuccess(this.SendTutorialMatching);
			if (!this.soc.connected)
			{
				this.connectSuccess += new SocketWorker.OnConnectSuccess(this.SendTutorialMatching);
				this.Connect();
			}
			else
			{
				MonoBehaviourSingleton<AdSDKManager>.Instance.SendAnalyticsEvent(AdSDKAppEvent.MatchingStart);
				Zallezo.data.TutorialMatchingRequest tutorialMatchingRequest = new Zallezo.data.TutorialMatchingRequest();
				tutorialMatchingRequest.user_id = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.userId;
				tutorialMatchingRequest.tutorialStage = this.stagenum;
				tutorialMatchingRequest.mode = this.mode;
				this.soc.sendRequest(new CommonSocketData(1007, tutorialMatchingRequest.user_id, tutorialMatchingRequest, true));
				this.matchingComplete = false;
				// Starts the timeout with SendMatchingCancel as the action to run if no match
				// arrives in time.
				base.StartCoroutine(this.WorkMatchingWait(new Action(this.SendMatchingCancel)));
			}
		}

		/// <summary>
		/// Clears timeOutFlag and waits matchingWaitTime seconds. If matchingComplete is still
		/// false and an action was given, it sets timeOutFlag, runs the action, shows the timeout
		/// dialog and stops the loading circle.
		/// </summary>
		public IEnumerator WorkMatchingWait(System.Action action)
		{
			this.timeOutFlag = false;
			yield return new WaitForSeconds(this.matchingWaitTime);
			if (!this.matchingComplete && action != null)
			{
				this.timeOutFlag = true;
				action();
				DialogBelt.Create(ClientTextDefs.MatchingTimeOut, null, string.Empty, NGUIText.Alignment.Left);
				LoadingCircle.Stop(true);
			}
			yield break;
		}
	}
}
