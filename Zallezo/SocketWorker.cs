/*
 * Base class for talking to the matching server through the shared SocketManager. Start fetches
 * the manager, subscribes this worker's handlers to its parse, timeout and close events, and reads
 * the host and port from ApplicationModel. Connect then opens the socket and reports success
 * through connectSuccess, or failure through onConnectionError and an alert dialog. Parse failures
 * and timeouts take the same error path, and OnDestroy unsubscribes and disconnects.
 */
namespace Zallezo
{
	public class SocketWorker : MonoBehaviourExtends
	{
		public delegate void OnConnectSuccess();
		public delegate void OnConnectionError();

		protected int port;
		protected SocketManager soc;

		protected string ip = string.Empty;
		public OnConnectSuccess connectSuccess;
		public OnConnectionError onConnectionError;

		public virtual void Start()
		{
			soc = MonoBehaviourSingleton<SocketManager>.Instance;
			setListeners ();

			InitIp();
		}
		/// <summary>
		/// Applications the model での値を設定する
		/// </summary>
		protected void InitIp()
		{
			ip = MonoBehaviourSingleton<ApplicationModel>.Instance.matchingServerHost;
			port = MonoBehaviourSingleton<ApplicationModel>.Instance.matchingServerPort;
		}


		public virtual void Connect()
		{
			// soc.Connect reports success as a bool; on success the handlers are registered again
			// before connectSuccess runs.
			bool connect = soc.Connect(ip,port);
			if( connect ){
				setListeners ();
				DoConnectSuccess ();
			}else{
				DoConnectNotSuccess ();
			}

		}

		protected virtual void DoConnectSuccess(){
			
			// Nothing is logged when no one has subscribed to connectSuccess.
			if(connectSuccess != null){
				CLog.Net (ip + ":" + port + " connected.");
				connectSuccess ();
			}
		}
		protected virtual void DoConnectNotSuccess(){

			CLog.NetError (ip + ":" + port + " not connected.");
			ConnectionErrorCommon();

			showAlert(ClientTextDefs.BattleConnect_ConnectionError, null);

		}


		protected void setListeners()
		{
			// setListeners runs in both Start and Connect, so removing first keeps each handler
			// subscribed once; removing a handler that was never added does nothing.
			removeListeners ();
			soc.onParseFinishHandler += onParseFinish;
			soc.onParseFailHandler += onParseFail;
			soc.onTimeoutHandler += onTimeout;
			soc.onCloseHandler += onConnectionClose;
		}

		protected void removeListeners()
		{
			soc.onParseFinishHandler -= onParseFinish;
			soc.onParseFailHandler -= onParseFail;
			soc.onTimeoutHandler -= onTimeout;
			soc.onCloseHandler -= onConnectionClose;
		}

		/// <summary>
		/// Virtual and empty here, so parsed data is dropped unless a subclass overrides it.
		/// </summary>
		public virtual void onParseFinish( object data )
		{
			
		}

		protected void showAlert ( string message, EventDelegate.Callback callback = null)
		{
			// Stops the loading circle before the dialog, so each error alert also ends the
			// spinner.
			LoadingCircle.Stop();
			DialogBelt.Create( message, callback ,string.Empty, NGUIText.Alignment.Left );
		}
		private void onParseFail(string message){
			ConnectionErrorCommon();

            showAlert(ClientTextDefs.BattleConnect_ParseError, null);

            CLog.NetError("SocketWorker >>> Socket : Failed to parse data. " + message);
		}
		private void onTimeout()
		{
			ConnectionErrorCommon();

            showAlert(ClientTextDefs.BattleConnect_Timeout, null);

            CLog.NetError("SocketWorker >>> Socket : Timeout. ");
		}
		private void onConnectionClose()
		{
			CLog.Net("SocketWorker >>> Connection Close.");

		}
		private void ConnectionErrorCommon(){

			if( onConnectionError != null ){
				onConnectionError();
			}
		}

		void OnApplicationQuit(){
			CLog.Net("application quit");
		}
		void OnDestroy(){
			removeListeners();
			soc.Disconnect();
		}

	}
}
