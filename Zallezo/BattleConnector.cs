/*
 * Runs the battle's socket session. After Init it waits briefly for the socket and battle data,
 * connects, and opens with a watch, resume or init request chosen from BattleInfo flags.
 * SendRequest stamps the current seqId on outgoing requests, maps their header to a command number
 * and starts a timeout monitor. onParseFinish receives incoming data and orders action notifies by
 * seqId before passing them to the BattleStage. Update advances the monitor outside tutorials.
 * Error, parse-failure and close events set inError, which blocks SendRequest until Reconnect
 * succeeds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zallezo;

using Zallezo.data;

namespace Zallezo
{
	public class BattleConnector : MonoBehaviourExtends
	{
		/// <summary>
		/// Seconds a monitored request may stay unanswered before ResendCheck acts.
		/// </summary>
		private static readonly float MonitorLimit = 30;
		
		private int port;
		
		private SocketManager soc;

		private float processingTime = 0;
		
		private string timestr;
		private string ip = string.Empty;
		private int size;
		
		private BattleStage scene;
		private BattleInfo binfo;
		private int user_id;
		
		/// <summary>
		/// Sequence id of the last accepted action notify, starting at 0. Every outgoing request
		/// carries it.
		/// </summary>
		private int seqId;
		
		/// <summary>
		/// While true, onParseFinish discards every incoming message of any kind.
		/// </summary>
		public bool ignoreNotify;
		
		/// <summary>
		/// Last request passed to SendRequest. Resend replays it once seqId is at least 1.
		/// </summary>
		private ClientToServerParam preRequest;

		/// <summary>
		/// Read from ApplicationModel on each access, so Update follows changes to tutorialFlag
		/// while the battle runs.
		/// </summary>
		private bool isTutorial
		{
			get
			{
				return MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo.tutorialFlag == 1;
			}
		}

		/// <summary>
		/// Kind of request awaiting an answer. None means no timeout is counting.
		/// </summary>
		private MonitorPhase monitoringPhase = MonitorPhase.None;
		private float monitorTime = 0;
		/// <summary>
		/// Set by SendResume. While true, action notifies with force 0 are dropped, so only a
		/// forced notify clears it.
		/// </summary>
		private bool isWaitingResume = false;

		public enum MonitorPhase
		{
			None,
			Init,
			Common,
		}

		/// <summary>
		/// Set on server error, parse failure or closed connection. It makes SendRequest return
		/// without sending, and only a successful Reconnect clears it.
		/// </summary>
		private bool inError
		{
			get;
			set;
		}

		void Start()
		{
			// user_id is read here only when userInfo exists, while SendInit reads it again
			// without that check.
			binfo = MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo;
			soc = MonoBehaviourSingleton<SocketManager>.Instance;

			setListeners();
			if(MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo != null)
			{
				user_id = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.userId;
			}
		}
		
		void Update()
		{
			// Tutorial battles never run the timeout, so an unanswered request there causes
			// neither a resume nor a logout.
			if (isTutorial == false) {
			ResendCheck ();
			}
		}
		
		public void Init(BattleStage scene)
		{
			this.scene = scene;

			StartCoroutine("CoTryInit");
		}

		/// <summary>
		/// All 100 ticks of at least 0.01 s always run, so connecting starts after roughly a second
		/// even if socket and battle info were ready at once. success stays true once both were
		/// seen non-null at any tick.
		/// </summary>
		public IEnumerator CoTryInit()
		{
			int count = 0;
			bool success = false;
			while (count < 100) {
				count++;
				yield return new WaitForSeconds(0.01f);
				if( soc != null && binfo != null)
				{
					success = true;
				}
			}

			if( success ) {
				InitIp();
				Connect ();
			}
			else {
				Debug.Log("Battle cannot be initialzed.", LogTag.Battle, LogLevel.ERROR);
				showAlert(ClientTextDefs.BattleInitTimeout, MonoBehaviourSingleton<SceneManager>.Instance.Logout);
			}
		}

		private void InitIp()
		{
			// A null or empty ip in battle info falls back to SystemSetting.host. The port is
			// taken as given.
			ip = string.IsNullOrEmpty(binfo.ip) ? SystemSetting.host : binfo.ip;
			port = binfo.port;
		}

		public void OnDestroy()
		{
			// Handlers are unsubscribed before disconnecting, so socket events raised from here on
			// no longer reach this component.
			removeListeners();
			soc.Disconnect();

			monitoringPhase = MonitorPhase.None;
		}
		
		private void setListeners()
		{
			// Removing a delegate that is not subscribed does nothing, so this clear-then-add
			// keeps repeated calls from stacking duplicate handlers.
			removeListeners();

			soc.onParseFinishHandler += onParseFinish;
			soc.onParseFailHandler += onParseFail;
			soc.onTimeoutHandler += onTimeout;
			soc.onCloseHandler += onConnectionClose;
		}

		private void removeListeners()
		{
			soc.onParseFinishHandler -= onParseFinish;
			soc.onParseFailHandler -= onParseFail;
			soc.onTimeoutHandler -= onTimeout;
			soc.onCloseHandler -= onConnectionClose;
		}

		public void Connect()
		{
			Debug.Log("connect host: " + ip + " port: " + port, LogTag.Battle, LogLevel.VERBOSE);

			// After a successful connect the branches are checked in order: spectator, come-back,
			// then tutorialStage above 0, else a fresh init. Come-back and tutorial both resume.
			bool res = soc.Connect( ip, port );
			if( res == true ) {
				Debug.Log("BattleConnector >>> " + ip + ":" + port + " connected.", LogTag.Battle, LogLevel.VERBOSE);

				//観戦モードかチェック
				if (binfo.isSpectator)
				{
					Debug.Log("watch battle_id:" + binfo.battle_id, LogTag.Default, LogLevel.VERBOSE);
					SendWatchStart();
				}
				else if (binfo.isComeBack)
				{
					Debug.Log("come back battle_id:" + binfo.battle_id, LogTag.Default, LogLevel.VERBOSE);
					SendResume();
				}
				else if (binfo.tutorialStage > 0)
				{
					//チュートリアルバトルから再開かチェック
					Debug.Log("tutorial resume:" + binfo.tutorialStage, LogTag.Battle, LogLevel.VERBOSE);
					SendResume();
				}
				else
				{
					//init送信
					SendInit();
				}
			}
			else {
				Debug.Log("Failed to connect.", LogTag.Battle, LogLevel.ERROR);
				// The alert's callback, OnRestart, logs out.
				showAlert( ClientTextDefs.BattleConnect_ConnectionError, OnRestart );
			}
		}

		private void OnRestart()
		{
			MonoBehaviourSingleton<SceneManager>.Instance.Logout();
		}

		// レスポンスを処理
		private void onParseFinish( object data )
		{
			// Checked before unwrapping, so every message kind is ignored while the flag is set.
			if( ignoreNotify )
				return;

			if( data is CommonSocketData )
				data = ((CommonSocketData)data).data;

			List<ServerToClientParam> list;
			if (data is ActNotifyResponse)
			{
				// Any action notify, even one dropped below, stops the timeout, since the server
				// is answering.
				monitoringPhase = MonitorPhase.None;
				monitorTime = 0;

				ActNotifyResponse res = data as ActNotifyResponse;

				//resumeの戻りは例外として通常のnotifyを無視しないようにする
				if (res.force == 0)
				{
					if (isWaitingResume)
					{
						Debug.Log("Return, because waiting resume .", LogTag.Battle, LogLevel.VERBOSE);
						return;
					}
					
					if (res.seqId <= seqId)
					{
						Debug.Log("Return, because seqId <= pre_seqId .", LogTag.Battle, LogLevel.VERBOSE);
						return;
					}
					if (res.seqId > seqId + 1)
					{
						Debug.Log("Send resume, because seqId skipped.", LogTag.Battle, LogLevel.VERBOSE);
						SendResume(res.seqId);
						return;
					}
				}
				// An accepted notify ends any pending resume wait and adopts its seqId. With force
				// set this may move seqId forward by more than one or backward.
				isWaitingResume = false;
				seqId = res.seqId;
				
				list = BattleParamParser.ParseToClient( res );
				scene.ReceiveResponse( list );
			}
			else if (data is FocusNotifyResponse)
			{
				// Focus and radio chat notifies bypass sequence checks and leave the monitor
				// untouched.
				FocusNotifyResponse res = data as FocusNotifyResponse;
				list = BattleParamParser.ParseToClient( res );
				scene.ReceiveResponse( list );
			}
			else if (data is RadiochatNotifyResponse)
			{
				RadiochatNotifyResponse res = data as RadiochatNotifyResponse;
				list = BattleParamParser.ParseToClient( res );
				scene.ReceiveResponse( list );
			}
			else if (data is AnalyticsNotifyResponse)
			{
				AnalyticsNotifyResponse res = data as AnalyticsNotifyResponse;
				// Analytics are forwarded only when the list is present; otherwise only a log line
				// is written.
				if (res.analyticsInfoList != null)
				{
					Debug.Log("AnlyticsNotify Count:" + res.analyticsInfoList.Count, LogTag.Analytics, LogLevel.VERBOSE);
					Analytics.SendBattleCommon( res );
				}
				else
				{
					Debug.Log("AnlyticsNotify Count: NULL", LogTag.Analytics, LogLevel.VERBOSE);
				}
			}
			else if (data is ErrorNotifyResponse)
			{
				ErrorNotifyResponse res = data as ErrorNotifyResponse;

				// Every error notify is reported with its XML-serialized payload before the alert
				// appears.
				Analytics.SendErrorClientPopup(res.status, XMLUtil.ObjectToXml(data), null);
				// Both branches set inError. Statuses 15 and 11 end the battle through the scene
				// after the alert, and any other status logs out.
				if( ((ErrorNotifyResponse)data).status == 15
				   || ((ErrorNotifyResponse)data).status == 11 )
				{
					//入力できないように
					inError = true;

					// 放棄させる
					showAlert(
						ClientTextDefs.BattleConnect_ServerError,
						scene.CloseBattle
					);
				}
				else
				{
					//入力できないように
					inError = true;

					showAlert(
						ClientTextDefs.BattleConnect_ServerError,
						MonoBehaviourSingleton<SceneManager>.Instance.Logout
					);
				}
			}
		}

		private void onParseFail( string message )
		{
			//入力できないように
			inError = true;
			showAlert( ClientTextDefs.BattleConnect_ConnectionError, OnRestart );
		}

		void onTimeout()
		{
			// Only an alert without callback: inError and the monitor stay as they were.
			showAlert(ClientTextDefs.BattleConnect_Timeout, null);
		}

		void onConnectionClose()
		{
			//入力できないように
			inError = true;

			// Stopping the monitor keeps ResendCheck from attempting resumes until Reconnect runs.
			monitoringPhase = MonitorPhase.None;

			LostConectPopup ();
		}

		public void LostConectPopup()
		{
			LoadingCircle.Stop( true );
			// The Retry button calls Reconnect. A failed reconnect reopens this dialog, so the
			// loop lasts until the socket reconnects.
			DialogBelt.Create(ClientTextDefs.BattleConnect_ConnectionError, Reconnect, "Retry", NGUIText.Alignment.Left);
		}

		public void Reconnect()
		{
			//再接続
			bool res = soc.Reconnect();
			if (!res)
			{
				//再接続失敗
				LostConectPopup();
				return;
			}
			Debug.Log("Send Resume", LogTag.Battle, LogLevel.VERBOSE);
			//入力受付初期化
			inError = false;
			SendResume();
		}

		public void SendInit()
		{
			Zallezo.data.InitRequest param = new Zallezo.data.InitRequest();
			param.battle_id          = binfo.battle_id;
			// user_id is refreshed here, and system_deck_flag is 0 for a custom deck and 1
			// otherwise.
			user_id = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.userId;;
			param.user_id            = user_id;
			param.deck_id            = binfo.deckNo;
			param.system_deck_flag   = binfo.isCustom ? 0 : 1;
			param.region             = MonoBehaviourSingleton<ApplicationModel>.Instance.region;
			
			soc.sendRequest(new CommonSocketData(2000, user_id, param));
			// Init phase means a timeout leads to logout rather than a resume.
			monitoringPhase = MonitorPhase.Init;
			monitorTime = 0;
		}

		public void SendRequest(ClientToServerParam request)
		{
			// A dropped request is neither stored in preRequest nor monitored.
			if (inError)
				return;
			
			request.seqId = seqId;
			
			int h = request.header;
			int send = 0;
			bool isResponseRequest = true;
			object sendDataObject = BattleParamParser.ParseToServer( request, binfo.battle_id, user_id );

			// Headers not listed keep send at 0 and are still sent with that command number.
			if( h == ClientToServerHeader.Mulligan ) {
				send = 2001;
			}
			else if( h == ClientToServerHeader.Spell ) {
				send = 2002;
			}
			else if( h == ClientToServerHeader.Attack ) {
				send = 2003;
			}
			else if( h == ClientToServerHeader.ActivatedAbility ) {
				send = 2005;
			}
			else if( h == ClientToServerHeader.TurnEnd ) {
				send = 2006;
			}
			else if( h == ClientToServerHeader.Select ) {
				send = 2007;
			}
			else if( h == ClientToServerHeader.Guard ) {
				send = 2008;
			}
			else if( h == ClientToServerHeader.Concede ) {
				send = 2009;
			}
			else if( h == ClientToServerHeader.Focus ) {
				send = 2016;
				// Focus and radio chat expect no answer, so they do not arm the monitor.
				isResponseRequest = false;
			}
			else if( h == ClientToServerHeader.Resume ) {
				send = 2014;
				// The battle id check only reports a mismatch; the resume is sent either way.
				CheckBattleId();
			}
			else if( h == ClientToServerHeader.RadioChat ) {
				send = 2015;
				isResponseRequest = false;
			}
			else if( h == ClientToServerHeader.DebugCommand ) {
				send = 2099;
			}
			else if( h == ClientToServerHeader.AutoBattle ) {
				send = 2017;
			}
			else if( h == ClientToServerHeader.MoveCreature ) {
				send = 2018;
			}
			else if( h == ClientToServerHeader.MoveCheck ) {
				send = 2020;
			}
			else if( h == ClientToServerHeader.SpellCheck ) {
				send = 2019;
			}

			// Stored even for requests that expect no answer, so Resend may replay a focus or
			// chat.
			preRequest = request;
			soc.sendRequest(new CommonSocketData(send, user_id, sendDataObject, isResponseRequest));

			// Each answered-type request restarts the 30-second window and sets the phase to
			// Common, even if Init was pending.
			if (isResponseRequest)
			{
				monitoringPhase = MonitorPhase.Common;
				monitorTime = 0;
			}
		}

		private void ResendCheck()
		{
			if( monitoringPhase == MonitorPhase.None )
				return;

			// At 60 frames per second the limit is passed after roughly 1800 frames.
			monitorTime += Time.deltaTime;

			if (monitorTime > MonitorLimit)
			{
				monitorTime = 0;

				if (monitoringPhase == MonitorPhase.Init)
				{
					LogoutBecauseInitTimeout();
					// An init timeout alerts, logs out and stops monitoring. Any other timeout
					// sends a resume, which re-arms the monitor through SendRequest, so resumes
					// repeat every 30 s until a notify arrives.
					monitoringPhase = MonitorPhase.None;
				}
				else
					SendResume();
			}
		}

		private void LogoutBecauseInitTimeout()
		{
			LoadingCircle.Stop( true );
			showAlert(ClientTextDefs.BattleInitTimeout, MonoBehaviourSingleton<SceneManager>.Instance.Logout);
		}

		public void Resend()
		{
			// Before any notify has been accepted, seqId is still 0, so init is repeated instead
			// of the stored request.
			if (seqId < 1)
			{
				SendInit();
			}
			else
				SendRequest(preRequest);
		}
		public void SendResume(int logseqId = 0)
		{
			if (logseqId != 0)
			   Debug.Log("ClientSeq:" + seqId + " NotifySeq:" + logseqId, LogTag.Battle, LogLevel.VERBOSE);
			// Set even when SendRequest then drops the resume because inError is true. logseqId is
			// used only for the log line.
			isWaitingResume = true;

			ClientToServerParam request = new ClientToServerParam(ClientToServerHeader.Resume);
			SendRequest(request);
		}
		
		public void SendWatchStart()
		{
			//リクエスト仕様上Resumeを流用
			ClientToServerParam request = new ClientToServerParam(ClientToServerHeader.Resume);
			// The resume goes through SendRequest and is stamped and monitored. The watch-start
			// request goes directly to the socket, bypassing inError and the monitor.
			SendRequest(request);
			
			Zallezo.data.WatchStartRequest param = new Zallezo.data.WatchStartRequest();
			param.battle_id          = binfo.battle_id;
			param.side          = 1;//固定
			soc.sendRequest(new CommonSocketData(3000, user_id, param));
		}
		
		public void Test_ResetSeqId()
		{
			// After this reset the next notify with seqId 1 is accepted again.
			seqId = 0;
		}

		protected void showAlert(string message, EventDelegate.Callback callback = null)
		{
			LoadingCircle.Stop( true );
			// The empty string leaves the dialog button without a custom label.
			DialogBelt.Create(message, callback, string.Empty, NGUIText.Alignment.Left);
		}
		private void CheckBattleId()
		{
			// Looks for the decimal user_id anywhere in battle_id after its first 14 characters,
			// so battle_id needs at least 14 characters for Substring. For example, user_id 42
			// matches if "42" appears in that tail.
			if (binfo.battle_id.Substring(14).Contains(user_id.ToString()))
			{
				return;
			}
			else
			{
				string errorString = "[ Invalid BattleID ] battle_id: " + binfo.battle_id;
				errorString += " | user_id: " + user_id.ToString();
				errorString += " | type: " + binfo.battle_type.ToString(); 
				MonoBehaviourSingleton<ErrorManager>.Instance.SendError(errorString);
			}
		}
	}
}
